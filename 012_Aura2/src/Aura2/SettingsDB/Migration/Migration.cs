/*
 * Decides whether the settings database needs migrating by comparing its schema version with the
 * program's version, and upgrades it by running versioned migration steps in a fixed order. Each
 * step takes the current version by reference and may raise it, so later gates see the value left
 * by earlier steps. The returned flag is false only when the versions match: either they matched
 * from the start or the upgrade chain ended exactly on the program version.
 */
using System.Data.SQLite;

namespace Aura2.SettingsDB.Migration;

public class Migration
{
    /// <summary>
    /// Returns false when no work is left and true when the database is newer, a step failed, or
    /// the chain ended on another version.
    /// </summary>
    public static bool CheckMigration(SQLiteCommand command, int versionSQL, int versionProgram = 0)
    {
        if (versionProgram == 0)
        {
            // A versionProgram of 0 means "read it from the running program"; int.Parse throws if
            // GetInfoVersion does not return a plain integer.
            versionProgram = int.Parse(SlicingCore.GetInfoVersion());
        }

        if (versionProgram == versionSQL)
        {
            return false;
        }

        // A database newer than the program is reported as true without running any step.
        if (versionSQL > versionProgram)
        {
            return true;
        }

        // versionSQL is passed by value, so version changes made inside Up never reach the caller.
        return versionProgram > versionSQL && Up(versionSQL, versionProgram, command);
    }

    /// <summary>
    /// Runs each gated step in listed order; the first step that returns false stops the chain at
    /// once, and Up returns true.
    /// </summary>
    public static bool Up(int versionSql, int versionProgram, SQLiteCommand command)
    {
        // Each gate compares only the current versionSql with its threshold, never versionProgram;
        // for example, with versionSql 10 the gates at 4, 5, 6 and 7 are skipped and the gate at
        // 11 runs Migration10_11, which sets 11 on success.
        if (versionSql < 4)
        if (!Migration2_4_5.CreateWipeTowerTable(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 5)
        if (!Migration4_5.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 6)
        if (!Migration5_6.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 7)
        if (!Migration6_7.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 11)
        if (!Migration10_11.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 12)
        if (!Migration11_12.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 15)
        if (!Migration14_15.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 16)
        if (!Migration15_16.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 47)
        if (!Migration46_47.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 3)
        if (!Migration2_3.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 5)
        if (!Migration3_4.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 148)
        if (!Migration146_147.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 7)
        if (!Migration47_7.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 35)
        if (!Migration4_6.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 45)
        if (!Migration6_36_46.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 65)
        if (!Migration66_65.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 66)
        if (!Migration66_67.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 67)
        if (!Migration67_68.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 51)
        if (!Migration52_51.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 73)
        if (!Migration74_73.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 149)
        if (!Migration150_149.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 68)
        if (!Migration69_68.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 88)
        if (!Migration89_88.Up(ref versionSql, command))
        {
            return true;
        }

        if (versionSql < 149)
        if (!Migration151_149.Up(ref versionSql, command))
        {
            return true;
        }

        // Reaching here means every gated step that ran succeeded; the result is false only if the
        // final local version equals the program version.
        if (versionSql == versionProgram)
        {
            return false;
        }

        return true;
    }
}
