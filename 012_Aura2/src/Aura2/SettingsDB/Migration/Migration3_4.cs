/*
 * Adds MustCleanBeforeLoad to Printer, and to ImportPrinter when the connection string asks for
 * it. It sets the new column to 0 on existing Printer rows and records version 4, all in one
 * transaction.
 */
using System;
using System.Data.SQLite;
using NLog;

namespace Aura2.SettingsDB.Migration
{
   public class Migration3_4
   {
      public static bool Up(ref int version, SQLiteCommand command)
      {
         var tran = command.Connection.BeginTransaction();
         command.Transaction = tran;
         try
         {
            command.CommandText = "ALTER TABLE `Printer` ADD MustCleanBeforeLoad INTEGER";
            command.ExecuteNonQuery();
            if (((System.Data.Common.DbConnection)command.Connection).ConnectionString.Contains("IMPORTPRINTERS"))
            {
               command.CommandText = "ALTER TABLE [ImportPrinter] ADD MustCleanBeforeLoad INTEGER";
               command.ExecuteNonQuery();
            }

            // Without this, existing Printer rows would hold NULL. ImportPrinter rows are not
            // updated here and stay NULL.
            command.CommandText = "UPDATE Printer SET MustCleanBeforeLoad = 0";
            command.ExecuteNonQuery();
            // update the Version
            command.CommandText = "INSERT INTO Version VALUES (4,  '2017-08-10 12:40')";
            command.ExecuteNonQuery();
            // Commit the transaction
            tran.Commit();
            version = 4;
            // we're done
            return true;
         }
         catch (Exception e)
         {
            tran.Rollback();
         }
         // Returns false only after the rollback, with version unchanged.
         return false;
      }
   }
}
