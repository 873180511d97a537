/*
 * Upgrades a SQLite settings database schema one version step at a time, from version 4 to version
 * 9. Each migration class has a static Up method that takes the caller's version by reference and
 * a command whose connection it works on. Up opens a transaction on that connection, binds the
 * command to it, and runs a fixed series of schema statements by reusing the same command object's
 * CommandText. Some statements run only when ConnectionStringChecker.Contains returns true for a
 * given key and the connection's connection string. On success Up commits, writes the next version
 * number into version and returns true; if any statement throws, it rolls back and returns false
 * with version unchanged.
 */
using Aura2.SettingsDB.Factory;
using System;
using System.Data.SQLite;
using System.Linq;

namespace Aura2.SettingsDB.Migration
{
    public class Migration4_5
    {
        /// <summary>
        /// Moves the schema from 4 to 5. BeginTransaction needs the command's connection to be open
        /// already, and binding the command to the transaction makes every ExecuteNonQuery below
        /// part of one unit that commits or rolls back together.
        /// </summary>
        public static bool Up(ref int version, SQLiteCommand command)
        {
            SQLiteTransaction transact = command.Connection.BeginTransaction();
            command.Transaction = transact;

            try
            {

                // SQLite only accepts a NOT NULL column in ADD COLUMN when it has a non-null
                // default, so DEFAULT 0 is required here; rows that already exist read back 0.
                command.CommandText = @"ALTER TABLE ProfileSetting ADD COLUMN default_setting BOOLEAN NOT NULL DEFAULT 0;";
                command.ExecuteNonQuery();


                // The eight ListerSetting and AppSettings columns are added only when the
                // "ColumnNames" check passes. When it fails they are skipped, and the step still
                // succeeds and sets version 5.
                if (ConnectionStringChecker.Contains("ColumnNames", command.Connection.ConnectionString))
                {
                    command.CommandText = "ALTER TABLE ListerSetting ADD COLUMN ColumnNamesVisible varchar(1024);";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ListerSetting ADD COLUMN ColumnNamesHidden varchar(1024);";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ListerSetting ADD COLUMN ListColumnOrderer varchar(1024);";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ListerSetting ADD COLUMN ListColumnWidths varchar(60);";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ListerSetting ADD COLUMN ListAscending varchar(60);";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ListerSetting ADD COLUMN ListSortBy varchar(60);";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE AppSettings ADD COLUMN AccessLogs varchar(1024);";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE AppSettings ADD COLUMN AccessLogsSorter varchar(60);";
                    command.ExecuteNonQuery();
                }


                // The four SlicedJobs columns follow the same pattern. They depend only on the
                // "POName" check and are independent of the block above.
                if (ConnectionStringChecker.Contains("POName", command.Connection.ConnectionString))
                {
                    command.CommandText = "ALTER TABLE SlicedJobs ADD COLUMN POName varchar(512);";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE SlicedJobs ADD COLUMN POID varchar(512);";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE SlicedJobs ADD COLUMN ProductType varchar(512);";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE SlicedJobs ADD COLUMN ProductCode varchar(512);";
                    command.ExecuteNonQuery();
                }


                // Because of "if not exists", this statement does nothing when UnitAlignTemplate
                // is already present. The ALTER TABLE ADD COLUMN statements differ: SQLite throws
                // if the column already exists, which sends the whole step to the rollback below.
                command.CommandText = "CREATE TABLE if not exists [UnitAlignTemplate] ([id] INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, [TemplateName] varchar(1024) NOT NULL DEFAULT '', [Description] nvarchar(1024) NULL, [IsDeleted] BOOLEAN NOT NULL DEFAULT 0, [TStamp] DATETIME NULL)";
                command.ExecuteNonQuery();
                command.CommandText = "ALTER TABLE UloadDefinition ADD COLUMN PartialPerimeters BOOLEAN NOT NULL DEFAULT 0;";
                command.ExecuteNonQuery();

                // version is assigned only after Commit returns. A failure anywhere earlier,
                // including inside Commit, leaves the caller's value at 4.
                transact.Commit();
                version = 5;
                return true;
            }
            catch (System.Exception)
            {
                // Rollback undoes every statement of this step, including those that succeeded
                // before the failing one. The exception is swallowed, so the caller learns only
                // that Up returned false.
                transact.Rollback();
                return false;
            }
        }
    }

    public class Migration5_6
    {
        /// <summary>
        /// Moves the schema from 5 to 6 with the same transaction, commit and rollback pattern as
        /// Migration4_5.Up.
        /// </summary>
        public static bool Up(ref int version, SQLiteCommand command)
        {
            SQLiteTransaction transact = command.Connection.BeginTransaction();
            command.Transaction = transact;

            try
            {
                // The TINYINT(3) declaration gives the column integer affinity in SQLite. Unlike
                // most columns in this document, its default is 1, so existing rows get 1.
                command.CommandText = @"ALTER TABLE ProfileSetting ADD COLUMN nebacsurfacedetectionmethod  TINYINT(3) NOT NULL DEFAULT 1;";
                command.ExecuteNonQuery();

                // All nine ProfileSetting columns in this block depend on the single
                // "nebacleadingedgeseparation" check. Each is NOT NULL with a default, so existing
                // rows get false, 0 or an empty string.
                if (ConnectionStringChecker.Contains("nebacleadingedgeseparation", command.Connection.ConnectionString))
                {
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN nebacleadingedgeseparation     BOOLEAN NOT NULL DEFAULT 0;";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN nebaclayersurface             BOOLEAN NOT NULL DEFAULT 0;";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN patternprogram                INT(10) NOT NULL DEFAULT 0;";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN stlgeneratorversion           varchar(200) NOT NULL DEFAULT '';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN uvprintbidirectional   BOOLEAN NOT NULL DEFAULT 0;";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN roundconfigfile        BOOLEAN NOT NULL DEFAULT 0;";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN twowayxprofile varchar(1024) NOT NULL DEFAULT '';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN selectedresinexportformat varchar(1024) NOT NULL DEFAULT '';";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN manualtakeinout  BOOLEAN NOT NULL DEFAULT 0;";
                    command.ExecuteNonQuery();
                }


                // Removes every ProfileSetting row whose profile_setting_type is 27. It runs
                // whatever the check above returned, and once committed it cannot be undone by
                // this code.
                command.CommandText = "DELETE FROM ProfileSetting WHERE profile_setting_type = 27";
                command.ExecuteNonQuery();

                transact.Commit();

                version = 6;

                return true;
            }
            catch (System.Exception)
            {
                transact.Rollback();

                return false;
            }
        }
    }

    public class Migration6_7
    {
        /// <summary>
        /// Moves the schema from 6 to 7 with the same transaction pattern as the earlier steps.
        /// </summary>
        public static bool Up(ref int version, SQLiteCommand command)
        {
            SQLiteTransaction transact = command.Connection.BeginTransaction();
            command.Transaction = transact;

            try
            {

                command.CommandText = @"ALTER TABLE ProfileSetting ADD COLUMN printerallowbatching BOOLEAN NOT NULL DEFAULT 0";
                command.ExecuteNonQuery();



                // Only the lcdimage column depends on a check in this step; printerallowbatching
                // above is always added.
                if (ConnectionStringChecker.Contains("lcdimage", command.Connection.ConnectionString))
                {
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN lcdimage varchar(1024) NOT NULL DEFAULT ''";
                    command.ExecuteNonQuery();
                }


                // Because of IF EXISTS, this statement does not throw when
                // TempUloadDeviceDefinition is absent, so a missing table does not roll back the
                // step.
                command.CommandText = @"DROP TABLE IF EXISTS TempUloadDeviceDefinition";
                command.ExecuteNonQuery();

                transact.Commit();

                version = 7;

                return true;
            }
            catch (System.Exception)
            {
                transact.Rollback();

                return false;
            }
        }
    }

    public class Migration7_8
    {
        /// <summary>
        /// Moves the schema from 7 to 8 with the same transaction pattern as the earlier steps.
        /// </summary>
        public static bool Up(ref int version, SQLiteCommand command)
        {
            SQLiteTransaction transact = command.Connection.BeginTransaction();
            command.Transaction = transact;

            try
            {
                // IsCompleteModel allows NULL, but DEFAULT 1 still fills every existing SlicedJobs
                // row with 1 when the column is added.
                command.CommandText = @"ALTER TABLE [SlicedJobs] ADD COLUMN [IsCompleteModel] BOOLEAN NULL DEFAULT 1";
                command.ExecuteNonQuery();


                if (ConnectionStringChecker.Contains("CanGenerateSupports", command.Connection.ConnectionString))
                {
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN [CanGenerateSupports] int(1) NOT NULL DEFAULT 1";
                    command.ExecuteNonQuery();
                }

                // The nested checks add ProgramWDemo to SlicedJobs only when the
                // "CanGenerateSupports" check fails and the "ProgramWDemo" check passes. For
                // example, if both checks pass, ProfileSetting gets CanGenerateSupports and
                // SlicedJobs gets no ProgramWDemo column.
                if (!ConnectionStringChecker.Contains("CanGenerateSupports", command.Connection.ConnectionString))
                    if (ConnectionStringChecker.Contains("ProgramWDemo", command.Connection.ConnectionString))
                    {
                        command.CommandText = "ALTER TABLE SlicedJobs ADD COLUMN [ProgramWDemo] varchar(60) NOT NULL DEFAULT ''";
                        command.ExecuteNonQuery();
                    }

                // The default is the text '0', but the INT declaration gives the column integer
                // affinity in SQLite, so existing rows store the integer 0.
                command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN [preview_slice_layer] INT(10) NOT NULL DEFAULT '0'";
                command.ExecuteNonQuery();
                // This update names the CanGenerateSupports column, so it runs only when the same
                // check that adds the column to ProfileSetting passes.
                if (ConnectionStringChecker.Contains("CanGenerateSupports", command.Connection.ConnectionString))
                {
                    command.CommandText = "UPDATE ProfileSetting SET  CanGenerateSupports=1";
                    command.ExecuteNonQuery();
                }

                transact.Commit();

                // This is reached only after a successful commit, so a rolled-back step leaves the
                // caller at 7.
                version = 8;

                return true;
            }
            catch (System.Exception)
            {
                transact.Rollback();

                return false;
            }
        }
    }

    public class Migration8_9
    {
        /// <summary>
        /// Moves the schema from 8 to 9 with the same transaction pattern as the earlier steps.
        /// </summary>
        public static bool Up(ref int version, SQLiteCommand command)
        {
            SQLiteTransaction transact = command.Connection.BeginTransaction();
            command.Transaction = transact;

            try
            {
                // useresinmodule is added unconditionally. If the column already exists, this
                // first statement throws and nothing else in the step runs.
                command.CommandText = @"ALTER TABLE ProfileSetting add column useresinmodule INT(10) NOT NULL DEFAULT 0";
                command.ExecuteNonQuery();

                // Twelve ProfileSetting columns depend on this one check. uselayerpolishchamber
                // defaults to the text 'Auto', and the others default to 0, 0.0 or false.
                if (ConnectionStringChecker.Contains("uselayerpolishchamber", command.Connection.ConnectionString))
                {
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN uselayerpolishchamber varchar(8) NOT NULL DEFAULT 'Auto'";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN uselayerpolish int(10) NOT NULL DEFAULT 0";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN h2dmblendoption INT(10) NOT NULL DEFAULT 0";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN h2dmfirstorder BOOLEAN NOT NULL DEFAULT 0";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN starthex2dmlayerindex INT(10) NOT NULL DEFAULT 0";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN isdarklightenabled BOOLEAN NOT NULL DEFAULT 0";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN platformtype INT(10) NOT NULL DEFAULT 0";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN opendoorpulseinterval INT(10) NOT NULL DEFAULT 0";
                    command.ExecuteNonQuery();
                    // The DOUBLE declaration gives REAL affinity, so existing rows get 0.0 rather
                    // than an integer.
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN opendoorthreshold DOUBLE NOT NULL DEFAULT 0.0";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN closedoorpulserepeated INT(10) NOT NULL DEFAULT 0";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN closedoortenure INT(10) NOT NULL DEFAULT 0";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN overridezexporterthreshold BOOLEAN NOT NULL DEFAULT 0";
                    command.ExecuteNonQuery();
                }

                // Both columns are nullable with no default, so existing rows in ProfileSetting
                // and PrintHeadProperties read NULL. SQLite matches column names
                // case-insensitively, so the lowercase allowedchoice and the mixed-case
                // AllowedChoice are the same name as far as SQL is concerned.
                if (ConnectionStringChecker.Contains("AllowedChoice", command.Connection.ConnectionString))
                {
                    command.CommandText = "ALTER TABLE ProfileSetting ADD COLUMN allowedchoice varchar(60)  NULL";
                    command.ExecuteNonQuery();
                    command.CommandText = "ALTER TABLE PrintHeadProperties ADD COLUMN AllowedChoice varchar(60) NULL";
                    command.ExecuteNonQuery();
                }

                transact.Commit();
                // Set only after Commit succeeds, which makes 9 the highest version these classes
                // produce.
                version = 9;
                return true;
            }
            catch (System.Exception)
            {
                // The rollback covers both conditional blocks as well as the first ALTER, and the
                // caller's version stays at 8.
                transact.Rollback();
                return false;
            }
        }
    }
}
