/*
 * Adds ZipperLength to Printer and records version 26. When the connection string contains
 * IMPORTPRINTERS, it also appends thirteen new columns to ImportPrinter. One transaction covers
 * every statement, so the step either fully applies or leaves both tables as they were.
 */
using System;
using System.Data.SQLite;
using NLog;

namespace Aura2.SettingsDB.Migration
{
   public class Migration25_26
   {
      public static bool Up(ref int version, SQLiteCommand command)
      {
         var tran = command.Connection.BeginTransaction();
         command.Transaction = tran;
         try
         {
            // The new column has no default, so every existing Printer row reads NULL for
            // ZipperLength.
            command.CommandText = "ALTER TABLE `Printer` ADD ZipperLength double";
            command.ExecuteNonQuery();
            // String.Contains is ordinal and case-sensitive, so a connection string holding the
            // marker only in lower case skips this branch.
            if (((System.Data.Common.DbConnection)command.Connection).ConnectionString.Contains("IMPORTPRINTERS"))
            {
               // SQLite's ALTER TABLE adds one column per statement, hence the run of separate
               // commands reusing the same command object. Existing ImportPrinter rows get NULL in
               // each new column.
               command.CommandText = "ALTER TABLE ImportPrinter ADD ZipperAndGateLength double;";
               command.ExecuteNonQuery();
               command.CommandText = "ALTER TABLE ImportPrinter ADD ZipperStartDelay INTEGER;";
               command.ExecuteNonQuery();
               command.CommandText = "ALTER TABLE ImportPrinter ADD PrecureSteadyStateTime INTEGER;";
               command.ExecuteNonQuery();
               command.CommandText = "ALTER TABLE ImportPrinter ADD BreatheSteadyStateTime INTEGER;";
               command.ExecuteNonQuery();
               command.CommandText = "ALTER TABLE ImportPrinter ADD BreatheSettleEndTime INTEGER;";
               command.ExecuteNonQuery();
               command.CommandText = "ALTER TABLE ImportPrinter ADD BacklashMotorSteps INTEGER;";
               command.ExecuteNonQuery();
               command.CommandText = "ALTER TABLE ImportPrinter ADD BreatheHeadlightIntensity INTEGER;";
               command.ExecuteNonQuery();  
               command.CommandText = "ALTER TABLE ImportPrinter ADD BackingFilmTension INTEGER;";
               command.ExecuteNonQuery();
               // The declared types only set SQLite type affinity. BLOB affinity stores values as
               // given, with no conversion.
               command.CommandText = "ALTER TABLE ImportPrinter ADD CoordinateTransformationWarpTable BLOB;";
               command.ExecuteNonQuery();    
               command.CommandText = "ALTER TABLE ImportPrinter ADD CoordinateTransformationTerraPoints BLOB;";
               command.ExecuteNonQuery();   
               command.CommandText = "ALTER TABLE ImportPrinter ADD CoordinateTransformationTerraHeinz DOUBLE;";
               command.ExecuteNonQuery();        
               command.CommandText = "ALTER TABLE ImportPrinter ADD BuildPlateMaterial TEXT;";
               command.ExecuteNonQuery();
               command.CommandText = "ALTER TABLE ImportPrinter ADD BuildPlateOverAdvance FLOAT;";
               command.ExecuteNonQuery();
            }

            // Version gains one row per run of this step. With no column list, the two values must
            // match the number of columns in Version.
            command.CommandText = "INSERT INTO Version VALUES (26, '2019-04-22 09:01')";
            command.ExecuteNonQuery();
            tran.Commit();
            version = 26;
            return true;
         }
         catch (Exception e)
         {
            // Any failing ALTER undoes every column added before it, so ImportPrinter is never
            // left half-extended. The version passed in is left as it was.
            tran.Rollback();
            return false;
         }
      }
   }
}
