/*
 * Removes the LnrXAdjustment column from Printer and records version 25, all in one transaction.
 * When the connection string asks for imported printers, it also replaces ImportPrinter with a
 * fresh twelve-column table.
 */
using System;
using System.Data.SQLite;
using NLog;

namespace Aura2.SettingsDB.Migration
{
   public class Migration24_25
   {
      public static bool Up(ref int version, SQLiteCommand command)
      {
         var tran = command.Connection.BeginTransaction();
         command.Transaction = tran;
         try
         {
            // Drops the column in place, so every other Printer column and every row is kept.
            command.CommandText = "ALTER TABLE `Printer` DROP COLUMN  LnrXAdjustment";
            command.ExecuteNonQuery();
            if (((System.Data.Common.DbConnection)command.Connection).ConnectionString.Contains("IMPORTPRINTERS"))
            {
               // Rows already in ImportPrinter are lost, because nothing copies them into the
               // table created next.
               command.CommandText = "DROP TABLE ImportPrinter";
               command.ExecuteNonQuery();
               command.CommandText = "CREATE TABLE ImportPrinter (" +
                                     "[ImportUri] VARCHAR (255)," +
                                     "[ESN] VARCHAR," +
                                     "[FactoryID] VARCHAR (128)," +
                                     "[ModelName] VARCHAR (255)," +
                                     "[Color] VARCHAR (255)," +
                                     "[PrintVolumeWidth] double," +
                                     "[PrintVolumeDepth] double," +
                                     "[PrintVolumeHeight] double," +
                                     "[No2DMask] INTEGER," +
                                     "[NoSupports] INTEGER," +
                                     "[SoftTouch] INTEGER," +
                                     "[AutoNudge] INTEGER);";
               command.ExecuteNonQuery();
            }

            command.CommandText = "INSERT INTO Version VALUES (25, '2019-04-17 12:04')";
            command.ExecuteNonQuery();
            tran.Commit();
            // Set only after Commit, so a failed run never reports version 25.
            version = 25;
            return true;
         }
         catch (Exception e)
         {
            // SQLite rolls back schema changes too, so this undoes both the column drop and the
            // table replacement.
            tran.Rollback();
            return false;
         }
      }
   }
}
