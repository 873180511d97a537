/*
 * Adds SoftTouch to Printer and records version 3 in the same transaction. Depending on which
 * markers the connection string contains, it also adds matching columns to ImportPrinter,
 * ImportPrint and ImportMachine.
 */
using System;
using System.Data.SQLite;

namespace Aura2.SettingsDB.Migration
{
    public class Migration2_3
    {
        public static bool Up(ref int version, SQLiteCommand command)
        {
            var tran = command.Connection.BeginTransaction();
            command.Transaction = tran;
            try
            {
                // No type is declared, so SQLite gives this column BLOB (no-conversion) affinity,
                // unlike the INTEGER columns added to the import tables.
                command.CommandText = "ALTER TABLE `Printer` ADD SoftTouch";
                command.ExecuteNonQuery();
                if (((System.Data.Common.DbConnection)command.Connection).ConnectionString.Contains("IMPORTPRINTERS"))
                {
                    command.CommandText = "ALTER TABLE [ImportPrinter] ADD SoftTouch INTEGER";
                    command.ExecuteNonQuery();
                }
                // The three checks are independent. "IMPORTPRINTS" is not a substring of
                // "IMPORTPRINTERS", so each table needs its own marker in the connection string.
                if (((System.Data.Common.DbConnection)command.Connection).ConnectionString.Contains("IMPORTPRINTS"))
                {
                    command.CommandText = "ALTER TABLE [ImportPrint] ADD SoftTouch INTEGER";
                    command.ExecuteNonQuery();
                }

                if (((System.Data.Common.DbConnection)command.Connection).ConnectionString.Contains("IMPORTMACHINES"))
                {
                    // This table's column is named UsesSoftTouch rather than SoftTouch.
                    command.CommandText = "ALTER TABLE [ImportMachine] ADD UsesSoftTouch INTEGER";
                    command.ExecuteNonQuery();
                }

                // update the Version
                command.CommandText = "INSERT INTO Version VALUES (3,  '2016-09-29 12:21')";
                command.ExecuteNonQuery();


                tran.Commit();
                version = 3;
                // we're done
                return true;
            }
            catch (Exception e)
            {
                tran.Rollback();
            }
            // Reached only after a rollback, leaving version as it was passed in.
            return false;
        }
    }
}
