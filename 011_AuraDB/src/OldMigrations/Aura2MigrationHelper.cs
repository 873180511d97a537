using Microsoft.Data.Sqlite;
using System;

namespace Aura.DB.OldMigrations
{
    public class Aura2MigrationHelper
    {
        /// <summary>
        /// Uses DbConsts.Aura3SqliteDbVersion as the target; otherwise identical to the
        /// two-argument overload.
        /// </summary>
        public static bool CheckMigration(SqliteConnection connection)
        {
            int currentVersion = DbConsts.Aura3SqliteDbVersion;
            int currentSqliteVersion = 0;

            using (var command = connection.CreateCommand())
            {
                currentSqliteVersion = GetVersion(command);

                // Foreign key checks are switched off on the connection before any step opens its
                // transaction, and this setting stays in force for the steps that follow on the
                // same connection.
                command.CommandText = "PRAGMA foreign_keys = false;";
                command.ExecuteNonQuery();
            }

            // Example with a target of 100: stored 100 returns true at once; stored 120 or -1
            // returns false; stored 14 runs Up(14, 100, ...).
            if (currentVersion == currentSqliteVersion)
                return true;
            else
            if (currentSqliteVersion > currentVersion || currentSqliteVersion < 0)
                return false;
            else
            if (currentVersion > currentSqliteVersion)
            {
                // Exceptions a step lets escape, such as a failure in BeginTransaction, are caught
                // here, logged to stderr and reported as false. Steps already committed stay
                // applied.
                try
                {
                    using (var command = connection.CreateCommand())
                    {
                        return Up(currentSqliteVersion, currentVersion, command);
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine($"Migration to Aura3 DB version ({currentVersion}) ERROR: {ex.ToString()}");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same decision as the overload above, with the target passed in; the version read, the
        /// comparison and the Up chain are identical.
        /// </summary>
        public static bool CheckMigration(SqliteConnection connection, int versionProgram)
        {
            int currentSqliteVersion = 0;

            using (var command = connection.CreateCommand())
            {
                currentSqliteVersion = GetVersion(command);

                command.CommandText = "PRAGMA foreign_keys = false;";
                command.ExecuteNonQuery();
            }

            if (versionProgram == currentSqliteVersion)
                return true;
            else
            if (currentSqliteVersion > versionProgram || currentSqliteVersion < 0)
                return false;
            else
            if (versionProgram > currentSqliteVersion)
            {
                try
                {
                    using (var command = connection.CreateCommand())
                    {
                        return Up(currentSqliteVersion, versionProgram, command);
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine($"Migration to Aura3 DB version ({versionProgram}) ERROR: {ex.ToString()}");
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Each guard compares against the version returned by the previous step, so a stored
        /// version of 20 skips every step below Migration20_21. The guards never consult
        /// versionProgram, so every remaining step runs regardless of the target. If a step fails,
        /// false is returned at once, and the database keeps the user_version of the last committed
        /// step. A later call therefore resumes from that point.
        /// </summary>
        public static bool Up(int versionSql, int versionProgram, SqliteCommand command)
        {
            if (versionSql < 3)
                if (!Migration2_3.Up(ref versionSql, command))
                    return false;

            if (versionSql < 4)
                if (!Migration3_4.Up(ref versionSql, command))
                    return false;

            if (versionSql < 5)
                if (!Migration4_5.Up(ref versionSql, command))
                    return false;

            if (versionSql < 6)
                if (!Migration5_6.Up(ref versionSql, command))
                    return false;

            if (versionSql < 7)
                if (!Migration6_7.Up(ref versionSql, command))
                    return false;
            
            if (versionSql < 8)
                if (!Migration7_8.Up(ref versionSql, command))
                    return false;

            if (versionSql < 9)
                if (!Migration8_9.Up(ref versionSql, command))
                    return false;

            if (versionSql < 10)
                if (!Migration9_10.Up(ref versionSql, command))
                    return false;

            if (versionSql < 11)
                if (!Migration10_11.Up(ref versionSql, command))
                    return false;

            if (versionSql < 12)
                if (!Migration11_12.Up(ref versionSql, command))
                    return false;

            if (versionSql < 13)
                if (!Migration12_13.Up(ref versionSql, command))
                    return false;

            if (versionSql < 14)
                if (!Migration13_14.Up(ref versionSql, command))
                    return false;

            if (versionSql < 15)
                if (!Migration14_15.Up(ref versionSql, command))
		    return false;

            if (versionSql < 16)
                if (!Migration15_16.Up(ref versionSql, command))
                    return false;

            if (versionSql < 17)
                if (!Migration16_17.Up(ref versionSql, command))
                    return false;

            if (versionSql < 18)
                if (!Migration17_18.Up(ref versionSql, command))
                    return false;

            if (versionSql < 19)
                if (!Migration18_19.Up(ref versionSql, command))
                    return false;

            if (versionSql < 20)
                if (!Migration19_20.Up(ref versionSql, command))
                    return false;

            if (versionSql < 21)
                if (!Migration20_21.Up(ref versionSql, command))
                    return false;

            if (versionSql < 22)
                if (!Migration21_22.Up(ref versionSql, command))
                    return false;

            if (versionSql < 23)
                if (!Migration22_23.Up(ref versionSql, command))
                    return false;

            if (versionSql < 24)
                if (!Migration23_24.Up(ref versionSql, command))
                    return false;

            if (versionSql < 25)
                if (!Migration24_25.Up(ref versionSql, command))
                    return false;

            if (versionSql < 26)
                if (!Migration25_26.Up(ref versionSql, command))
                    return false;

            if (versionSql < 27)
                if (!Migration26_27.Up(ref versionSql, command))
                    return false;

            if (versionSql < 28)
                if (!Migration27_28.Up(ref versionSql, command))
                    return false;

            if (versionSql < 29)
                if (!Migration28_29.Up(ref versionSql, command))
                    return false;

            // Any version still below 100 after the numbered steps is passed to Migration100, the
            // final step of this chain.
            if (versionSql < 100)
                if (!Migration100.Up(ref versionSql, command))
                    return false;

            // The chain succeeds only if it lands exactly on the requested target. A target below
            // the version the last step leaves behind yields false even though every step ran.
            if (versionSql == versionProgram)
                return true;

            return false;
        }



        /// <summary>
        /// Same flow as CheckMigration(connection, versionProgram), except that it writes both
        /// versions to stdout and migrates through UpNew.
        /// </summary>
        public static bool CheckMigrationUpgrade(SqliteConnection connection, int versionProgram)
        {
            int currentSqliteVersion = 0;

            using (var command = connection.CreateCommand())
            {
                currentSqliteVersion = GetVersion(command);

                command.CommandText = "PRAGMA foreign_keys = false;";
                command.ExecuteNonQuery();
            }

            // Writes "target <-> stored" to standard output, for example "29 <-> 14".
            Console.WriteLine(versionProgram.ToString() + " <-> " + currentSqliteVersion.ToString());

            if (versionProgram == currentSqliteVersion)
                return true;
            else
            if (currentSqliteVersion > versionProgram || currentSqliteVersion < 0)
                return false;
            else
            if (versionProgram > currentSqliteVersion)
            {
                try
                {
                    using (var command = connection.CreateCommand())
                    {
                        return UpNew(currentSqliteVersion, versionProgram, command);
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine($"Migration to Aura3 DB version ({versionProgram}) ERROR: {ex.ToString()}");
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Runs the same steps as Up up to version 16. From Migration16_17 onward it calls the
        /// UpNew variants, which target differently named tables, and it has no Migration100 step.
        /// Success therefore requires versionProgram to equal the version the last step leaves
        /// behind.
        /// </summary>
        public static bool UpNew(int versionSql, int versionProgram, SqliteCommand command)
        {
            if (versionSql < 3)
                if (!Migration2_3.Up(ref versionSql, command))
                    return false;

            if (versionSql < 4)
                if (!Migration3_4.Up(ref versionSql, command))
                    return false;

            if (versionSql < 5)
                if (!Migration4_5.Up(ref versionSql, command))
                    return false;

            if (versionSql < 6)
                if (!Migration5_6.Up(ref versionSql, command))
                    return false;

            if (versionSql < 7)
                if (!Migration6_7.Up(ref versionSql, command))
                    return false;

            if (versionSql < 8)
                if (!Migration7_8.Up(ref versionSql, command))
                    return false;

            if (versionSql < 9)
                if (!Migration8_9.Up(ref versionSql, command))
                    return false;

            if (versionSql < 10)
                if (!Migration9_10.Up(ref versionSql, command))
                    return false;

            if (versionSql < 11)
                if (!Migration10_11.Up(ref versionSql, command))
                    return false;

            if (versionSql < 12)
                if (!Migration11_12.Up(ref versionSql, command))
                    return false;

            if (versionSql < 13)
                if (!Migration12_13.Up(ref versionSql, command))
                    return false;

            if (versionSql < 14)
                if (!Migration13_14.Up(ref versionSql, command))
                    return false;

            if (versionSql < 15)
                if (!Migration14_15.Up(ref versionSql, command))
                    return false;

            if (versionSql < 16)
                if (!Migration15_16.Up(ref versionSql, command))
                    return false;

            // From here on, each step uses its UpNew variant instead of Up.
            if (versionSql < 17)
                if (!Migration16_17.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 18)
                if (!Migration17_18.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 19)
                if (!Migration18_19.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 20)
                if (!Migration19_20.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 21)
                if (!Migration20_21.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 22)
                if (!Migration21_22.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 23)
                if (!Migration22_23.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 24)
                if (!Migration23_24.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 25)
                if (!Migration24_25.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 26)
                if (!Migration25_26.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 27)
                if (!Migration26_27.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 28)
                if (!Migration27_28.UpNew(ref versionSql, command))
                    return false;

            if (versionSql < 29)
                if (!Migration28_29.UpNew(ref versionSql, command))
                    return false;

            // A stored version already at or above every guard skips all steps and passes through
            // unchanged, so it must equal versionProgram for true.
            if (versionSql == versionProgram)
                return true;

            return false;
        }
        /// <summary>
        /// Reuses the caller's command. The reader is closed before returning, so the caller can
        /// run its next statement on the same command.
        /// </summary>
        static int GetVersion(SqliteCommand command)
        {
            try
            {
                command.CommandText = "PRAGMA user_version";
                var result = command.ExecuteReader();
                result.Read();
                var version = int.Parse(result["user_version"].ToString());
                result.Close();
                return version;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.ToString());
                // Any failure in the query, the read or the parse is logged and mapped to -1,
                // which every caller rejects as an invalid version.
                return -1;
            }
        }
    }
}
