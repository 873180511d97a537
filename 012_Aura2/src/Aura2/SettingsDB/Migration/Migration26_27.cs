/*
 * Replaces the Printer table with a freshly created one holding the full column set and appends
 * version 27 to the Version table. When the connection string contains IMPORTPRINTERS, it does the
 * same for ImportPrinter. Every statement runs on one command bound to one transaction, so all of
 * the drops, the creates and the version row take effect together or none do. The step drops
 * tables rather than altering them and carries no rows over, so each rebuilt table starts empty.
 * The caller learns the outcome from the boolean result and from the ref version, which changes
 * only on success.
 */
using System;
using System.Data.SQLite;
using NLog;

namespace Aura2.SettingsDB.Migration
{
   /// <summary>
   /// Stateless holder for the single static Up step. There are no fields, so nothing carries over
   /// between calls and each call works only through the command it is given.
   /// </summary>
   public class Migration26_27
   {
      /// <summary>
      /// Takes the version by reference and a command whose connection must already be open, since
      /// a transaction is started on it at once. It returns true and sets version to 27 only when
      /// every statement and the commit succeed. Otherwise it returns false and leaves version
      /// untouched. The command's CommandText and Transaction are overwritten, so their earlier
      /// values do not survive the call.
      /// </summary>
      public static bool Up(ref int version, SQLiteCommand command)
      {
         // Started before the try block, so an exception from BeginTransaction itself reaches the
         // caller as an exception rather than as a false result. No rollback is attempted in that
         // case, because nothing has begun.
         var tran = command.Connection.BeginTransaction();
         // Every statement below runs through this same command, so binding the transaction once
         // here covers the drops, the creates and the version insert. Commit and Rollback then act
         // on all of them together.
         command.Transaction = tran;
         // The try covers the whole sequence, including the commit. A failure at any point, even
         // on the final version insert, therefore lands in the single rollback path below.
         try
         {
            // Drops the table and every row in it without reading anything out first, so printer
            // settings stored before this step do not reach the new table. If Printer does not
            // exist, this statement throws and the migration fails before the create.
            command.CommandText = "DROP TABLE `Printer`";
            // Must run before the create, because CREATE TABLE without IF NOT EXISTS fails while a
            // table of the same name is still present.
            command.ExecuteNonQuery();
            // PrinterID INTEGER PRIMARY KEY makes the key an alias for SQLite's rowid, so an
            // insert that omits it gets a new id. AUTOINCREMENT keeps ids from being reused after
            // rows are deleted. The backtick right after TABLE needs no space, since SQLite reads
            // a backtick as the start of a quoted identifier. Quoted and unquoted column names
            // below are treated alike.
            command.CommandText = "CREATE TABLE`Printer`(`PrinterID` INTEGER PRIMARY KEY AUTOINCREMENT," +
                                  "`ESN` VARCHAR, " +
                                  "`FactoryID` VARCHAR(128), " +
                                  "`ModelName` VARCHAR(255), " +
                                  "Color VARCHAR(255)," +
                                  "AspectGuid VARCHAR(48)," +
                                  "`PrintVolumeWidth` double," +
                                  "`PrintVolumeDepth` double," +
                                  "`PrintVolumeHeight` double," +
                                  "`PixelSize` double ," +
                                  "`LampOnTime` double, " +
                                  "`LampRiseTime` double, " +
                                  "`LampFallTime` double," +
                                  "`OverBurnTime` double," +
                                  "`TimeBetweenCapsuleLifts` double," +
                                  "`TimeBetweenSlices` double," +
                                  "`CapsuleLiftDistance` double, " +
                                  "`CapsuleLiftPostDelay` double, " +
                                  "`CapsuleLiftPreDelay` double, " +
                                  "`LiftAfterExposureDistance` double, " +
                                  "`LiftAfterExposureDelay` double, " +
                                  "`RetractAfterEachCapsuleLift` int, " +
                                  "`RetractHeight` double," +
                                  "FixedZipperRetractHeight FLOAT," +
                                  "`GateUpMotorSteps` int, " +
                                  "`GateDownMotorSteps` int, " +
                                  "GateUpDelayMs INTEGER," +
                                  "LnrXHomeOffset FLOAT," +
                                  "CountersinkMotorSteps INTEGER," +
                                  "CountersinkDelayMs INTEGER," +
                                  "CountersinkPtdMs INTEGER," +
                                  "CountersinkMinIntervalMs INTEGER," +
                                  "CountersinkMinLiftDistance FLOAT," +
                                  "`SteppingResolution` double, " +
                                  "`CapsuleRetractLiftTop` double, " +
                                  "`LiftFeedRate` double, " +
                                  "`RetractFeedRate` double, " +
                                  "`PrecureBottomBufferDistance` double, " +
                                  "`PrecurePreBottomDelay` double, " +
                                  "`PrecurePostBottomDelay` double, " +
                                  "`PrecureHomeSeparationDistance` double, " +
                                  "`PrecureDropClearance` double, " +
                                  "`PrecureDropFeedRate` double, " +
                                  "`BuildPlateCenterX` double, " +
                                  "`BuildPlateCenterY` double, " +
                                  "`MaxNormalSliceTime` double, " +
                                  "`MaxNormalBuildTime` double, " +
                                  "`FixedHomeFeedRate` double, " +
                                  "`LayerTimeOverhead` double, " +
                                  "`LayerTimeUnderhang` double, " +
                                  "`EndOfJobTime` double, " +
                                  "`LayerTimeOverheadBlack` double, " +
                                  "`LayerTimeUnderhangBlack` double, " +
                                  "`ChamberSensorNominalMinValid` double, " +
                                  "`ChamberSensorNominalMaxValid` double, " +
                                  "AcceptableResinTempLow double , " +
                                  "AcceptableResinTempHigh double, " +
                                  "ChamberTemperatureAdjustmentSlope double, " +
                                  "ChamberTemperatureAdjustmentOffset double, " +
                                  "`OpticsTemperatureAdjustmentSlope` double, " +
                                  "`OpticsTemperatureAdjustmentOffset` double, " +
                                  "`CureAnimationMaxTemperature` double, " +
                                  "`CureDataMaxMovingAverage` double, " +
                                  "`CureMovingAverageLength` INTEGER, " +
                                  "`TrayNearWindowZMax` double, " +
                                  "`DefaultExposureTime` double, " +
                                  "`ChamberHeatupTimeAfterOverExposure` double, " +
                                  "`ChamberHeatupTimeAfterCapsuleLift` double, " +
                                  "`DfltBkgdExposureTimeMs` double, " +
                                  "`DfltBkgdMaskPlayCounts` INTEGER, " +
                                  "`DfltBkgdMaskPlayFrames` INTEGER, " +
                                  "`DfltBkgdExposureFinePadding` double, " +
                                  "`DfltBkgdImageOutlineOffset` double, " +
                                  "`DfltBkgdImageOutlineSigma` double, " +
                                  "`DfltBkgdIntensity` INTEGER, " +
                                  "`NumBlackLayers` INTEGER," +
                                  "`CureCompensateStepOne` double, " +
                                  "`CureCompensateStepTwo` double, " +
                                  "`CureCompensateStepTwoCount` double, " +
                                  "`CureCompMaxTemperature` double, " +
                                  "`PtdLowerBound` double, " +
                                  "`PtdUpperBound` double, " +
                                  "`DpiX` double, " +
                                  "`DpiY` double, " +
                                  "`ScreenTiltAdjust` double, " +
                                  "`LedGamma` double, " +
                                  "`MovieAutoRunPrint` INTEGER, " +
                                  "`MovieAutoFeedRate` double, " +
                                  "`MovieExposureTimeMs` double, " +
                                  "`MovieCapsuleLiftTime` double, " +
                                  "`CureEventsPerSecond` INTEGER, " +
                                  "`PrepFeedRate` double, " +
                                  "ShutdownFeedRate FLOAT,"+
                                  "`CleaningCount` INTEGER, " +
                                  "`CleaningLift` double, " +
                                  "`CleaningWashTimeMs` INTEGER, " +
                                  "`CleaningDryTimeMs` INTEGER, " +
                                  "`CleaningFeedrate` double, " +
                                  "`ResinLoadVolume` double, " +
                                  "`ResinLoadTxTerm` double, " +
                                  "`ResinLoadTxLift` double, " +
                                  "`ResinLoadBuffer` double, " +
                                  "`ResinLoadTimeoutMs` INTEGER, " +
                                  "`ResinLoadPumpStepTime` INTEGER, " +
                                  "`ResinLoadPumpWipeVolume` double, " +
                                  "`ResinLoadPumpMotorKv` double, " +
                                  "`ResinLoadPumpMotorKa` double, " +
                                  "`ResinLoadPumpMotorStatorR` double, " +
                                  "`ResinLoadPumpMotorStatorL` double, " +
                                  "`ResinLoadPumpMotorBemfNoLoadV` double, " +
                                  "`ResinLoadPumpMotorBemfNoLoadOmega` double, " +
                                  "`DefaultHeadlightIntensity` INTEGER, " +
                                  "`ResinPurgeVolume` double, " +
                                  "`ResinPurgeTxTerm` double, " +
                                  "`ResinPurgeTxLift` double, " +
                                  "`ResinPurgeBuffer` double, " +
                                  "`ResinPurgeTimeoutMs` INTEGER, " +
                                  "`MassParagon7Time` double, " +
                                  "`AtrParagonBlocked` double, " +
                                  "`PtdRatioTarget` double, " +
                                  "PageSettleDuration FLOAT,"+
                                  "`SiliconeComplianceConstant` double, " +
                                  "`UncalibratedZipperHeight` double, " +
                                  "`EstimatedZipperOffsetHeight` double, " +
                                  "`EstimatedZipperTimeMs` INTEGER, " +
                                  "`EstimatedMaxLiftSpeedForFillMmpm` double, " +
                                  "`SiliconeWipeAdjust` double, " +
                                  "`SiliconeHomeFeedRateAdjust` double, " +
                                  "`SiliconeCleanSpeed` double, " +
                                  "`SiliconeLiftDistance` double, " +
                                  "`GateDownTorque` double, " +
                                  "`GateUpTorque` double, " +
                                  "`ZipperPressureAdjust` double, " +
                                  "`UncalibratedZipperSpeedAdvantage` double, " +
                                  "`SiliconeLiftBufferDistance` double, " +
                                  "`LowSiliconeAlarmDistance` double, " +
                                  "`ZLiftCurrentLimitLimit` double, " +
                                  "ZipperAndGateLength FLOAT," +
                                  "ZipperStartDelay INTEGER," +
                                  "MigrationTimeoutMilliseconds INTEGER," +
                                  "PrecureSteadyStateTime INTEGER," +
                                  "BreatheSteadyStateTime INTEGER," +
                                  "BreatheSettleEndTime INTEGER," +
                                  "BacklashMotorSteps INTEGER," +
                                  "BreatheHeadlightIntensity INTEGER," +
                                  "BackingFilmTension INTEGER," +
                                  "CoordinateTransformationWarpTable BLOB," +
                                  "CoordinateTransformationTerraPoints BLOB," +
                                  "CoordinateTransformationTerraHeinz DOUBLE," +
                                  "BuildPlateMaterial TEXT," +
                                  "BuildPlateOverAdvance FLOAT)";
            // The declared types only choose SQLite type affinity. Names containing INT, such as
            // int and INTEGER, give integer affinity, and double, DOUBLE, float and FLOAT give
            // real affinity. VARCHAR gives text affinity without capping length, so VARCHAR(128)
            // still stores longer strings, and BLOB stores values as given. Columns added by
            // earlier steps but absent from this list, such as ZipperLength, SoftTouch and
            // MustCleanBeforeLoad, no longer exist in Printer once this runs.
            command.ExecuteNonQuery();

            // Uses the same gate as the earlier steps, and Contains is ordinal and case-sensitive.
            // A connection string carrying IMPORTPRINTERS takes this branch; one without it
            // rebuilds only Printer and leaves ImportPrinter as it was. The cast reads
            // ConnectionString through the DbConnection base type of the SQLite connection.
            if (((System.Data.Common.DbConnection)command.Connection).ConnectionString.Contains("IMPORTPRINTERS"))
            {
               // There is no IF EXISTS here, so a missing ImportPrinter on a connection that
               // carries the marker makes this throw. The rollback then also restores the Printer
               // table dropped above.
               command.CommandText = "drop table ImportPrinter";
               // Every row in ImportPrinter is discarded here, and the table created next starts
               // empty.
               command.ExecuteNonQuery();
               // Declares the same columns as the new Printer table, with ImportUri in place of
               // the PrinterID key, so the two line up apart from the key. With no declared
               // primary key, rows are told apart only by SQLite's implicit rowid. AspectGuid is
               // VARCHAR(255) here but VARCHAR(48) in Printer, which changes nothing in storage
               // because SQLite ignores the length. Likewise, INTEGER here and int in Printer give
               // the same affinity. The earlier No2DMask, NoSupports, SoftTouch and AutoNudge
               // columns are not in this list.
               command.CommandText = "CREATE TABLE ImportPrinter(ImportUri VARCHAR(255) ," +
                                     "ESN VARCHAR, " +
                                     "FactoryID VARCHAR(128)," +
                                     "ModelName VARCHAR(255), " +
                                     "Color VARCHAR(255), " +
                                     "AspectGuid VARCHAR(255), " +
                                     "PrintVolumeWidth double," +
                                     "PrintVolumeDepth double, " +
                                     "PrintVolumeHeight double," +
                                     "PixelSize double, " +
                                     "LampOnTime double," +
                                     "LampRiseTime double, " +
                                     "LampFallTime double, " +
                                     "OverBurnTime double, " +
                                     "TimeBetweenCapsuleLifts double," +
                                     "TimeBetweenSlices double, " +
                                     "CapsuleLiftDistance double, " +
                                     "CapsuleLiftPostDelay double, " +
                                     "CapsuleLiftPreDelay double, " +
                                     "LiftAfterExposureDistance double, " +
                                     "LiftAfterExposureDelay double, " +
                                     "RetractAfterEachCapsuleLift INTEGER, " +
                                     "RetractHeight double," +
                                     "FixedZipperRetractHeight float," +
                                     "GateUpMotorSteps INTEGER, " +
                                     "GateDownMotorSteps INTEGER, " +
                                     "GateUpDelayMs INTEGER," +
                                     "LnrXHomeOffset float," +
                                     "CountersinkMotorSteps INTEGER," +
                                     "CountersinkDelayMs INTEGER," +
                                     "CountersinkPtdMs INTEGER," +
                                     "CountersinkMinIntervalMs INTEGER," +
                                     "CountersinkMinLiftDistance float," +
                                     "SteppingResolution double, " +
                                     "CapsuleRetractLiftTop double," +
                                     "LiftFeedRate double," +
                                     "RetractFeedRate double," +
                                     "PrecureBottomBufferDistance double," +
                                     "PrecurePreBottomDelay double, " +
                                     "PrecurePostBottomDelay double," +
                                     "PrecureHomeSeparationDistance double," +
                                     "PrecureDropClearance double," +
                                     "PrecureDropFeedRate double," +
                                     "BuildPlateCenterX double," +
                                     "BuildPlateCenterY double," +
                                     "MaxNormalSliceTime double," +
                                     "MaxNormalBuildTime double," +
                                     "FixedHomeFeedRate double, " +
                                     "LayerTimeOverhead double," +
                                     "LayerTimeUnderhang double," +
                                     "EndOfJobTime double," +
                                     "LayerTimeOverheadBlack double," +
                                     "LayerTimeUnderhangBlack double," +
                                     "ChamberSensorNominalMinValid double," +
                                     "ChamberSensorNominalMaxValid double," +
                                     "AcceptableResinTempLow double," +
                                     "AcceptableResinTempHigh double," +
                                     "ChamberTemperatureAdjustmentSlope double," +
                                     "ChamberTemperatureAdjustmentOffset double," +
                                     "OpticsTemperatureAdjustmentSlope double," +
                                     "OpticsTemperatureAdjustmentOffset double," +
                                     "CureAnimationMaxTemperature double," +
                                     "CureDataMaxMovingAverage double," +
                                     "CureMovingAverageLength INTEGER, " +
                                     "TrayNearWindowZMax double," +
                                     "DefaultExposureTime double, " +
                                     "ChamberHeatupTimeAfterOverExposure double," +
                                     "ChamberHeatupTimeAfterCapsuleLift double," +
                                     "DfltBkgdExposureTimeMs double," +
                                     "DfltBkgdMaskPlayCounts INTEGER," +
                                     "DfltBkgdMaskPlayFrames INTEGER," +
                                     "DfltBkgdExposureFinePadding double," +
                                     "DfltBkgdImageOutlineOffset double," +
                                     "DfltBkgdImageOutlineSigma double," +
                                     "DfltBkgdIntensity INTEGER, " +
                                     "NumBlackLayers INTEGER," +
                                     "CureCompensateStepOne double," +
                                     "CureCompensateStepTwo double," +
                                     "CureCompensateStepTwoCount double," +
                                     "CureCompMaxTemperature double," +
                                     "PtdLowerBound double," +
                                     "PtdUpperBound double," +
                                     "DpiX double," +
                                     "DpiY double," +
                                     "ScreenTiltAdjust double," +
                                     "LedGamma double," +
                                     "MovieAutoRunPrint INTEGER," +
                                     "MovieAutoFeedRate double," +
                                     "MovieExposureTimeMs double," +
                                     "MovieCapsuleLiftTime double," +
                                     "CureEventsPerSecond INTEGER," +
                                     "PrepFeedRate double," +
                                     "ShutdownFeedRate float," +
                                     "CleaningCount INTEGER," +
                                     "CleaningLift double," +
                                     "CleaningWashTimeMs INTEGER," +
                                     "CleaningDryTimeMs INTEGER," +
                                     "CleaningFeedrate double," +
                                     "ResinLoadVolume double," +
                                     "ResinLoadTxTerm double," +
                                     "ResinLoadTxLift double," +
                                     "ResinLoadBuffer double," +
                                     "ResinLoadTimeoutMs INTEGER," +
                                     "ResinLoadPumpStepTime INTEGER," +
                                     "ResinLoadPumpWipeVolume double," +
                                     "ResinLoadPumpMotorKv double," +
                                     "ResinLoadPumpMotorKa double," +
                                     "ResinLoadPumpMotorStatorR double," +
                                     "ResinLoadPumpMotorStatorL double," +
                                     "ResinLoadPumpMotorBemfNoLoadV double," +
                                     "ResinLoadPumpMotorBemfNoLoadOmega double," +
                                     "DefaultHeadlightIntensity INTEGER," +
                                     "ResinPurgeVolume double ," +
                                     "ResinPurgeTxTerm double," +
                                     "ResinPurgeTxLift double," +
                                     "ResinPurgeBuffer double," +
                                     "ResinPurgeTimeoutMs INTEGER," +
                                     "MassParagon7Time double," +
                                     "AtrParagonBlocked double," +
                                     "PtdRatioTarget double," +
                                     "PageSettleDuration float," +
                                     "SiliconeComplianceConstant double," +
                                     "UncalibratedZipperHeight double," +
                                     "EstimatedZipperOffsetHeight double," +
                                     "EstimatedZipperTimeMs INTEGER," +
                                     "EstimatedMaxLiftSpeedForFillMmpm double ," +
                                     "SiliconeWipeAdjust double," +
                                     "SiliconeHomeFeedRateAdjust double," +
                                     "SiliconeCleanSpeed double," +
                                     "SiliconeLiftDistance double," +
                                     "GateDownTorque double," +
                                     "GateUpTorque double," +
                                     "ZipperPressureAdjust double," +
                                     "UncalibratedZipperSpeedAdvantage double," +
                                     "SiliconeLiftBufferDistance double," +
                                     "LowSiliconeAlarmDistance double," +
                                     "ZLiftCurrentLimitLimit double," +
                                     "ZipperAndGateLength FLOAT," +
                                     "ZipperStartDelay INTEGER," +
                                     "MigrationTimeoutMilliseconds INTEGER," +
                                     "PrecureSteadyStateTime INTEGER," +
                                     "BreatheSteadyStateTime INTEGER," +
                                     "BreatheSettleEndTime INTEGER," +
                                     "BacklashMotorSteps INTEGER," +
                                     "BreatheHeadlightIntensity INTEGER," +
                                     "BackingFilmTension INTEGER," +
                                     "CoordinateTransformationWarpTable BLOB," +
                                     "CoordinateTransformationTerraPoints BLOB," +
                                     "CoordinateTransformationTerraHeinz DOUBLE," +
                                     "BuildPlateMaterial TEXT," +
                                     "BuildPlateOverAdvance FLOAT)";
               // Runs inside the same transaction as the Printer rebuild, so when the branch is
               // taken both tables end up rebuilt or both stay as they were.
               command.ExecuteNonQuery();
            }

            // update the Version
            command.CommandText = "INSERT INTO Version VALUES (27,  '2019-04-25 10:21')";
            // INSERT with no column list needs exactly as many values as Version has columns, here
            // a version number and a timestamp string. The row is appended and earlier rows stay,
            // so a database at version 26 gains a row for 27 beside its older ones.
            command.ExecuteNonQuery();
            // Commit the transaction
            tran.Commit();
            // Assigned only after Commit returns, so the caller never sees 27 for changes that
            // were not saved. Starting from 26, a successful run leaves version at 27 and returns
            // true. A failing CREATE or Commit skips this line, leaves version at 26 and returns
            // false.
            version = 27;
            // we're done
            return true;
         }
         catch (Exception e)
         {
            // SQLite rolls back schema statements along with data, so this brings back the dropped
            // tables with their rows and removes any half-built replacement. The exception is not
            // rethrown, so the caller learns only that the step failed.
            tran.Rollback();
         }
         // Reached only through the catch, because the success path returns inside the try.
         return false;
      }
   }
}
