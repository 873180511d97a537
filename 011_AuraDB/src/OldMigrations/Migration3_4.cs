/*
 * Rebuilds the Profile table of a SQLite database in place and stamps the database as schema
 * version 4. Up opens a transaction on the command's connection and creates ProfileNew with the
 * target column set. It copies the rows of Profile into it with a single INSERT ... SELECT, drops
 * Profile and renames ProfileNew to take its name, then writes user_version 4 and commits. One
 * command object carries every statement in turn: each step overwrites its CommandText and runs on
 * the same transaction. The caller's version counter, passed by reference, changes only after the
 * commit, and the boolean result separates a committed run from a rolled-back one.
 */
using Aura.DB;
using Aura.Models;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data.Common;

namespace Aura.DB.OldMigrations
{
    /// <summary>
    /// Has no fields or instance state, only the static Up step, so it never needs to be
    /// constructed. The caller supplies a SqliteCommand whose Connection is already open;
    /// BeginTransaction on a closed SqliteConnection throws before the try block below is entered,
    /// so that exception reaches the caller instead of producing a false result.
    /// </summary>
    public class Migration3_4
    {
        /// <summary>
        /// Returns true after a successful commit and sets version to 4; returns false after a
        /// rollback and leaves version as the caller passed it. Up reads neither the incoming
        /// version nor the stored user_version before acting, so deciding that a database is at
        /// version 3 and needs this step is left to the caller. If no Profile table exists, the
        /// step still commits, stamps version 4 and returns true.
        /// </summary>
        public static bool Up(ref int version, SqliteCommand command)
        {
            // Every statement below runs inside this one transaction, so the rebuild is
            // all-or-nothing. For example, if the DROP of Profile succeeded but the RENAME then
            // failed, the rollback in the catch block would bring back the original Profile with
            // all its rows, and ProfileNew would disappear with it.
            var transation = command.Connection.BeginTransaction();
            // Microsoft.Data.Sqlite requires a command run on a connection with an active
            // transaction to have its Transaction property set to that transaction; without this
            // assignment the first ExecuteNonQuery would throw InvalidOperationException. The
            // command keeps this reference after Up returns, and the helper called below runs
            // through the same transaction because it receives this same command.
            command.Transaction=transation;
            try
            {
                // Foreign key enforcement is switched off before the table swap and switched back
                // on after it, once the replacement table is in place under the original name.
                command.CommandText = "PRAGMA foreign_keys = OFF;";
                // The affected-row count returned by ExecuteNonQuery is ignored here and for every
                // statement that follows; only an exception marks a step as failed.
                command.ExecuteNonQuery();
                if (OldDbHelper.CheckExistTable("Profile", command))
                {
                    //Create new table 
                    command.CommandText = "CREATE TABLE ProfileNew (InfillPCellularExtrusionMultP REAL    NOT NULL," +
" InfillPCellularExtrusionMultPOver       REAL," +
" InfillPCellularEWCoeff REAL    NOT NULL," +
" InfillPCellularEWCoeffOver              REAL," +
" InfillPCellularFillType INTEGER NOT NULL," +
" InfillPCellularFillTypeOver             INTEGER," +
" InfillPCellularFillDensity INTEGER NOT NULL," +
" InfillPCellularFillDensityOver          INTEGER," +
" InfillPCellularFillAngle REAL    NOT NULL," +
" InfillPCellularFillAngleOver            REAL," +
" InfillPCellularFillAngleStep REAL    NOT NULL," +
" InfillPCellularFillAngleStepOver        REAL," +
" InfillPCellularSpeed INTEGER NOT NULL," +
" InfillPCellularSpeedOver                INTEGER," +
" Inset0ExtrusionMultP REAL    NOT NULL," +
" Inset0ExtrusionMultPOver                REAL," +
" Inset0EWCoeff REAL    NOT NULL," +
" Inset0EWCoeffOver                       REAL," +
" Inset0Count INTEGER NOT NULL," +
" Inset0CountOver                         INTEGER," +
" Inset0Speed INTEGER NOT NULL," +
" Inset0SpeedOver                         INTEGER," +
" OuterContourExpansion REAL    NOT NULL," +
" OuterContourExpansionOver               REAL," +
" HolesExpansion REAL    NOT NULL," +
" HolesExpansionOver                      REAL," +
" FLExtrusionMultP REAL    NOT NULL," +
" FLExtrusionMultPOver                    REAL," +
" FLEWCoeff REAL    NOT NULL," +
" FLEWCoeffOver                           REAL," +
" FLThickness REAL    NOT NULL," +
" FLThicknessOver                         REAL," +
" FLSpeed INTEGER NOT NULL," +
" FLSpeedOver                             INTEGER," +
" GenerateSupportTopInterface BOOLEAN NOT NULL," +
" GenerateSupportTopInterfaceOver         BOOLEAN," +
" GenerateSupportBottomInterface BOOLEAN NOT NULL," +
" GenerateSupportBottomInterfaceOver      BOOLEAN," +
" SupportTopInterfaceLayerCount INTEGER NOT NULL," +
" SupportTopInterfaceLayerCountOver       INTEGER," +
" SupportBottomInterfaceLayerCount INTEGER NOT NULL," +
" SupportBottomInterfaceLayerCountOver    INTEGER," +
" SupportInterfaceExtrusionMultrP REAL    NOT NULL," +
" SupportInterfaceExtrusionMultrPOver     REAL," +
" SupportInterfaceShellLoopsCount INTEGER NOT NULL," +
" SupportInterfaceShellLoopsCountOver     INTEGER," +
" SupportInterfaceEWCoeff REAL    NOT NULL," +
" SupportInterfaceEWCoeffOver             REAL," +
" SupportInterfaceFillDensity INTEGER NOT NULL," +
" SupportInterfaceFillDensityOver         INTEGER," +
" SupportInterfaceSpeed INTEGER NOT NULL," +
" SupportInterfaceSpeedOver               INTEGER," +
" SupportInterfaceFillType INTEGER NOT NULL," +
" SupportInterfaceFillTypeOver            INTEGER," +
" MacroLayerHeight REAL    NOT NULL," +
" MacroLayerHeightOver                    REAL," +
" Inset0RatioToMacro INTEGER NOT NULL," +
" Inset0RatioToMacroOver                  INTEGER," +
" InsetXPRatioToMacro INTEGER NOT NULL," +
" InsetXPRatioToMacroOver                 INTEGER," +
" InfillRatioToMacro INTEGER NOT NULL," +
" InfillRatioToMacroOver                  INTEGER," +
" SupportThickRatioToMacro INTEGER NOT NULL," +
" SupportThickRatioToMacroOver            INTEGER," +
" InfillExtensionIntoPerimeters REAL    NOT NULL," +
" InfillExtensionIntoPerimetersOver       REAL," +
" MinLayerTimeForSlowing INTEGER NOT NULL," +
" MinLayerTimeForSlowingOver              INTEGER," +
" InsetTrimRatio REAL    NOT NULL," +
" InsetTrimRatioOver                      REAL," +
" IsBelmetoApproved BOOLEAN NOT NULL," +
" IsBelmetoApprovedOver                BOOLEAN," +
" Version INTEGER NOT NULL," +
" VersionOver                             INTEGER," +
" Description TEXT    NOT NULL," +
" DescriptionOver                         TEXT," +
" InsetXPExtrusionMultP REAL    NOT NULL," +
" InsetXPExtrusionMultPOver               REAL," +
" InsetXPEWCoeff REAL    NOT NULL," +
" InsetXPEWCoeffOver                      REAL," +
" InsetXPCount INTEGER NOT NULL," +
" InsetXPCountOver                        INTEGER," +
" InsetXPSpeed INTEGER NOT NULL," +
" InsetXPSpeedOver                        INTEGER," +
" GenerateFiberPerimeters BOOLEAN NOT NULL," +
" GenerateFiberPerimetersOver             BOOLEAN," +
" InsetFOuterCount INTEGER NOT NULL," +
" InsetFOuterCountOver                    INTEGER," +
" InsetFInnerCount INTEGER NOT NULL," +
" InsetFInnerCountOver                    INTEGER," +
" InsetXPOuterWithFiberCount INTEGER NOT NULL," +
" InsetXPOuterWithFiberCountOver          INTEGER," +
" InsetXPInnerWithFiberCount INTEGER NOT NULL," +
" InsetXPInnerWithFiberCountOver          INTEGER," +
" InsetXFEW REAL    NOT NULL," +
" InsetXFEWOver                           REAL," +
" InsetXFExtrusionFPercent REAL    NOT NULL," +
" InsetXFExtrusionFPercentOver            REAL," +
" InsetXFSpeedCoeff REAL    NOT NULL," +
" InsetXFSpeedCoeffOver                   REAL," +
" GenerateBrim BOOLEAN NOT NULL," +
" GenerateBrimOver                        BOOLEAN," +
" BrimEWCoeff REAL    NOT NULL," +
" BrimEWCoeffOver                         REAL," +
" BrimExtrusionMultP REAL    NOT NULL," +
" BrimExtrusionMultPOver                  REAL," +
" BrimLoops INTEGER NOT NULL," +
" BrimLoopsOver                           INTEGER," +
" FiberDoZHopAfterCut BOOLEAN NOT NULL," +
" FiberDoZHopAfterCutOver                 BOOLEAN," +
" FiberPrintOrder INTEGER NOT NULL," +
" FiberPrintOrderOver                     INTEGER," +
" FiberStartMaxSpeedF INTEGER NOT NULL," +
" FiberStartMaxSpeedFOver                 INTEGER," +
" FiberStartMinSpeedF INTEGER NOT NULL," +
" FiberStartMinSpeedFOver                 INTEGER," +
" FiberStartMinLimitSpeedF INTEGER NOT NULL," +
" FiberStartMinLimitSpeedFOver            INTEGER," +
" FiberNormalMaxSpeedF INTEGER NOT NULL," +
" FiberNormalMaxSpeedFOver                INTEGER," +
" FiberNormalMinSpeedF INTEGER NOT NULL," +
" FiberNormalMinSpeedFOver                INTEGER," +
" FiberNormalMinLimitSpeedF INTEGER NOT NULL," +
" FiberNormalMinLimitSpeedFOver           INTEGER," +
" FiberFinishMaxSpeedF INTEGER NOT NULL," +
" FiberFinishMaxSpeedFOver                INTEGER," +
" FiberFinishMinSpeedF INTEGER NOT NULL," +
" FiberFinishMinSpeedFOver                INTEGER," +
" FiberFinishMinLimitSpeedF INTEGER NOT NULL," +
" FiberFinishMinLimitSpeedFOver           INTEGER," +
" FiberMinRadiusF REAL    NOT NULL," +
" FiberMinRadiusFOver                     REAL," +
" FiberMaxArcSegmentLengthF REAL    NOT NULL," +
" FiberMaxArcSegmentLengthFOver           REAL," +
" FiberStartLengthF REAL    NOT NULL," +
" FiberStartLengthFOver                   REAL," +
" FiberSlowLengthF REAL    NOT NULL," +
" FiberSlowLengthFOver                    REAL," +
" FiberTensionLengthF REAL    NOT NULL," +
" FiberTensionLengthFOver                 REAL," +
" FiberAfterCutExtrusionMultP REAL    NOT NULL," +
" FiberAfterCutExtrusionMultPOver         REAL," +
" DoZHop BOOLEAN NOT NULL," +
" DoZHopOver                              BOOLEAN," +
" DoAvoidCrossingPerimeters BOOLEAN NOT NULL," +
" DoAvoidCrossingPerimetersOver           BOOLEAN," +
" AvoidCrossingInnerOffsetCoeff REAL    NOT NULL," +
" AvoidCrossingInnerOffsetCoeffOver       REAL," +
" AvoidCrossingOuterOffsetCoeff REAL    NOT NULL," +
" AvoidCrossingOuterOffsetCoeffOver       REAL," +
" DoRetractOnlyWhenCrossingPerimeters BOOLEAN NOT NULL," +
" DoRetractOnlyWhenCrossingPerimetersOver BOOLEAN," +
" DoRetractOnLayerChange BOOLEAN NOT NULL," +
" DoRetractOnLayerChangeOver              BOOLEAN," +
" DoCoastAtEnd BOOLEAN NOT NULL," +
" DoCoastAtEndOver                        BOOLEAN," +
" DoWipeNozzle BOOLEAN NOT NULL," +
" DoWipeNozzleOver                        BOOLEAN," +
" InfillPSolidExtrusionMultP REAL    NOT NULL," +
" InfillPSolidExtrusionMultPOver          REAL," +
" InfillPSolidEWCoeff REAL    NOT NULL," +
" InfillPSolidEWCoeffOver                 REAL," +
" InfillSBottomTopLayerCount INTEGER NOT NULL," +
" InfillSBottomTopLayerCountOver          INTEGER," +
" InfillPSolidFillAngle REAL    NOT NULL," +
" InfillPSolidFillAngleOver               REAL," +
" InfillPSolidFillAngleStep REAL    NOT NULL," +
" InfillPSolidFillAngleStepOver           REAL," +
" InfillPSolidDoThinLayersOnTop BOOLEAN NOT NULL," +
" InfillPSolidDoThinLayersOnTopOver       BOOLEAN," +
" InfillPSolidSpeedStep INTEGER NOT NULL," +
" InfillPSolidSpeedOver                   INTEGER," +
" InfillFCellularEW REAL    NOT NULL," +
" InfillFCellularEWOver                   REAL," +
" InfillFCellularExtrusionFPercent REAL    NOT NULL," +
" InfillFCellularExtrusionFPercentOver    REAL," +
" InfillFCellularSpeedCoeff REAL    NOT NULL," +
" InfillFCellularSpeedCoeffOver           REAL," +
" InfillFCellularMinSegmentLength REAL    NOT NULL," +
" InfillFCellularMinSegmentLengthOver     REAL," +
" InfillFCellularExtendIntoPerimeters REAL    NOT NULL," +
" InfillFCellularExtendIntoPerimetersOver REAL," +
" InfillFSolidEW REAL    NOT NULL," +
" InfillFSolidEWOver                      REAL," +
" InfillFSolidExtrusionFPercent REAL    NOT NULL," +
" InfillFSolidExtrusionFPercentOver       REAL," +
" InfillFSolidSpeedCoeff REAL    NOT NULL," +
" InfillFSolidSpeedCoeffOver              REAL," +
" InfillFSolidMinSegmentLength REAL    NOT NULL," +
" InfillFSolidMinSegmentLengthOver        REAL," +
" InfillFSolidExtendIntoPerimeters REAL    NOT NULL," +
" InfillFSolidExtendIntoPerimetersOver    REAL," +
" GenerateFiberInfill BOOLEAN NOT NULL," +
" GenerateFiberInfillOver                 BOOLEAN," +
" InfillFType INTEGER NOT NULL," +
" InfillFTypeOver                         INTEGER," +
" InfillFRhombicFillDensity INTEGER NOT NULL," +
" InfillFRhombicFillDensityOver           INTEGER," +
" InfillFRhombicFirstRibAngle INTEGER NOT NULL," +
" InfillFRhombicFirstRibAngleOver         INTEGER," +
" InfillFRhombicSecondRibAngle INTEGER NOT NULL," +
" InfillFRhombicSecondRibAngleOver        INTEGER," +
" InfillFAnisogridFillDensity INTEGER NOT NULL," +
" InfillFAnisogridFillDensityOver         INTEGER," +
" InfillFAnisogridFillAngle INTEGER NOT NULL," +
" InfillFAnisogridFillAngleOver           INTEGER," +
" InfillFAnisogridRibsAngle INTEGER NOT NULL," +
" InfillFAnisogridRibsAngleOver           INTEGER," +
" InfillFIsogridFillDensity INTEGER NOT NULL," +
" InfillFIsogridFillDensityOver           INTEGER," +
" InfillFIsogridFillAngle INTEGER NOT NULL," +
" InfillFIsogridFillAngleOver             INTEGER," +
" InfillFSolidAngleList TEXT    NOT NULL," +
" InfillFSolidAngleListOver               TEXT," +
" InfillFAnisogridRibPlacement INTEGER NOT NULL," +
" InfillFAnisogridRibPlacementOver        INTEGER," +
" GenerateOverhangInsets BOOLEAN NOT NULL," +
" GenerateOverhangInsetsOver              BOOLEAN," +
" OverhangInsetPFlowMultiplier REAL    NOT NULL," +
" OverhangInsetPFlowMultiplierOver        REAL," +
" OverhangInsetPSpeed INTEGER NOT NULL," +
" OverhangInsetPSpeedOver                 INTEGER," +
" GenerateOverhangInfill BOOLEAN NOT NULL," +
" GenerateOverhangInfillOver              BOOLEAN," +
" OverhangInfillPExtrusionMult REAL    NOT NULL," +
" OverhangInfillPExtrusionMultOver        REAL," +
" OverhangInfillPSpeed INTEGER NOT NULL," +
" OverhangInfillPSpeedOver                INTEGER," +
" OverhangInfillPFanSpeed INTEGER NOT NULL," +
" OverhangInfillPFanSpeedOver             INTEGER," +
" OverhangInfillPOverrideFanSpeed BOOLEAN NOT NULL," +
" OverhangInfillPOverrideFanSpeedOver     BOOLEAN," +
" GenerateSkirt BOOLEAN NOT NULL," +
" GenerateSkirtOver                       BOOLEAN," +
" SkirtExtrusionMultP REAL    NOT NULL," +
" SkirtExtrusionMultPOver                 REAL," +
" SkirtDistance REAL    NOT NULL," +
" SkirtDistanceOver                       REAL," +
" SkirtLoops INTEGER NOT NULL," +
" SkirtLoopsOver                          INTEGER," +
" GenerateSupport BOOLEAN NOT NULL," +
" GenerateSupportOver                     BOOLEAN," +
" SupportExtrusionMultP REAL    NOT NULL," +
" SupportExtrusionMultPOver               REAL," +
" SupportEWCoeff REAL    NOT NULL," +
" SupportEWCoeffOver                      REAL," +
" SupportFillType INTEGER NOT NULL," +
" SupportFillTypeOver                     INTEGER," +
" SupportFillDensity INTEGER NOT NULL," +
" SupportFillDensityOver                  INTEGER," +
" SupportFillAngle INTEGER NOT NULL," +
" SupportFillAngleOver                    INTEGER," +
" SupportShellLoopsCount INTEGER NOT NULL," +
" SupportShellLoopsCountOver              INTEGER," +
" SupportSpeed INTEGER NOT NULL," +
" SupportSpeedOver                        INTEGER," +
" SupportDoAirgaps BOOLEAN NOT NULL," +
" SupportDoAirgapsOver                    BOOLEAN," +
" SupportAirGapTop INTEGER NOT NULL," +
" SupportAirGapTopOver                    INTEGER," +
" SupportAirGapBottom INTEGER NOT NULL," +
" SupportAirGapBottomOver                 INTEGER," +
" SupportXYDistance REAL    NOT NULL," +
" SupportXYDistanceOver                   REAL," +
" SelfSupportDistanceCoeff REAL    NOT NULL," +
" SelfSupportDistanceCoeffOver            REAL," +
" GenerateInternalSupport BOOLEAN NOT NULL," +
" GenerateInternalSupportOver             BOOLEAN," +
" GenerateWipeTower BOOLEAN NOT NULL," +
" GenerateWipeTowerOver                   BOOLEAN," +
" WipeTowerPosX REAL    NOT NULL," +
" WipeTowerPosXOver                       REAL," +
" WipeTowerPosY REAL    NOT NULL," +
" WipeTowerPosYOver                       REAL," +
" WipeTowerWidth REAL    NOT NULL," +
" WipeTowerWidthOver                      REAL," +
" WipeTowerLength REAL    NOT NULL," +
" WipeTowerLengthOver                     REAL," +
" WipeTowerLoopsCount INTEGER NOT NULL," +
" WipeTowerLoopsCountOver                 INTEGER," +
" WipeTowerBrimLoopsCount INTEGER NOT NULL," +
" WipeTowerBrimLoopsCountOver             INTEGER," +
" Name TEXT    NOT NULL," +
" NameOver                                TEXT," +
" AllowGenerateFiber BOOLEAN NOT NULL," +
" AllowGenerateFiberOver                  BOOLEAN," +
" UseLayupRules BOOLEAN NOT NULL," +
" UseLayupRulesOver                       BOOLEAN," +
" IsUniversal BOOLEAN NOT NULL," +
" IsUniversalOver                         BOOLEAN," +
" GUID TEXT    PRIMARY KEY" +
" NOT NULL," +
" EditionPackage                          INTEGER NOT NULL" +
" DEFAULT '4' ); ";
                    // Most value columns are declared NOT NULL and followed by a nullable
                    // companion whose name ends in Over and which has the same declared type. GUID
                    // is the primary key; in SQLite a non-INTEGER primary key would otherwise
                    // accept NULL, so the explicit NOT NULL is what rejects missing GUIDs. BOOLEAN
                    // is not a native SQLite type; such columns get NUMERIC affinity. If a table
                    // named ProfileNew already exists, this CREATE throws and the whole step rolls
                    // back.
                    command.ExecuteNonQuery();
                    //Copy old table 
                    command.CommandText = "INSERT INTO ProfileNew (InfillPCellularExtrusionMultP, InfillPCellularExtrusionMultPOver, InfillPCellularEWCoeff, InfillPCellularEWCoeffOver, InfillPCellularFillType, InfillPCellularFillTypeOver, InfillPCellularFillDensity, InfillPCellularFillDensityOver, InfillPCellularFillAngle, InfillPCellularFillAngleOver, InfillPCellularFillAngleStep, InfillPCellularFillAngleStepOver, InfillPCellularSpeed, InfillPCellularSpeedOver, Inset0ExtrusionMultP, Inset0ExtrusionMultPOver, Inset0EWCoeff, Inset0EWCoeffOver, Inset0Count, Inset0CountOver, Inset0Speed, Inset0SpeedOver, OuterContourExpansion, OuterContourExpansionOver, HolesExpansion, HolesExpansionOver, FLExtrusionMultP, FLExtrusionMultPOver, FLEWCoeff, FLEWCoeffOver, FLThickness, FLThicknessOver, FLSpeed, FLSpeedOver, GenerateSupportTopInterface, GenerateSupportTopInterfaceOver, GenerateSupportBottomInterface, GenerateSupportBottomInterfaceOver, SupportTopInterfaceLayerCount, SupportTopInterfaceLayerCountOver, SupportBottomInterfaceLayerCount, SupportBottomInterfaceLayerCountOver, SupportInterfaceExtrusionMultrP, SupportInterfaceExtrusionMultrPOver, SupportInterfaceShellLoopsCount, SupportInterfaceShellLoopsCountOver, SupportInterfaceEWCoeff, SupportInterfaceEWCoeffOver, SupportInterfaceFillDensity, SupportInterfaceFillDensityOver, SupportInterfaceSpeed, SupportInterfaceSpeedOver, SupportInterfaceFillType, SupportInterfaceFillTypeOver, MacroLayerHeight, MacroLayerHeightOver, Inset0RatioToMacro, Inset0RatioToMacroOver, InsetXPRatioToMacro, InsetXPRatioToMacroOver, InfillRatioToMacro, InfillRatioToMacroOver, SupportThickRatioToMacro, SupportThickRatioToMacroOver, InfillExtensionIntoPerimeters, InfillExtensionIntoPerimetersOver, MinLayerTimeForSlowing, MinLayerTimeForSlowingOver, InsetTrimRatio, InsetTrimRatioOver, IsBelmetoApproved, IsBelmetoApprovedOver, Version, VersionOver, Description, DescriptionOver, InsetXPExtrusionMultP, InsetXPExtrusionMultPOver, InsetXPEWCoeff, InsetXPEWCoeffOver, InsetXPCount, InsetXPCountOver, InsetXPSpeed, InsetXPSpeedOver, GenerateFiberPerimeters, GenerateFiberPerimetersOver, InsetFOuterCount, InsetFOuterCountOver, InsetFInnerCount, InsetFInnerCountOver, InsetXPOuterWithFiberCount, InsetXPOuterWithFiberCountOver, InsetXPInnerWithFiberCount, InsetXPInnerWithFiberCountOver, InsetXFEW, InsetXFEWOver, InsetXFExtrusionFPercent, InsetXFExtrusionFPercentOver, InsetXFSpeedCoeff, InsetXFSpeedCoeffOver, GenerateBrim, GenerateBrimOver, BrimEWCoeff, BrimEWCoeffOver, BrimExtrusionMultP, BrimExtrusionMultPOver, BrimLoops, BrimLoopsOver, FiberDoZHopAfterCut, FiberDoZHopAfterCutOver, FiberPrintOrder, FiberPrintOrderOver, FiberStartMaxSpeedF, FiberStartMaxSpeedFOver, FiberStartMinSpeedF, FiberStartMinSpeedFOver, FiberStartMinLimitSpeedF, FiberStartMinLimitSpeedFOver, FiberNormalMaxSpeedF, FiberNormalMaxSpeedFOver, FiberNormalMinSpeedF, FiberNormalMinSpeedFOver, FiberNormalMinLimitSpeedF, FiberNormalMinLimitSpeedFOver, FiberFinishMaxSpeedF, FiberFinishMaxSpeedFOver, FiberFinishMinSpeedF, FiberFinishMinSpeedFOver, FiberFinishMinLimitSpeedF, FiberFinishMinLimitSpeedFOver, FiberMinRadiusF, FiberMinRadiusFOver, FiberMaxArcSegmentLengthF, FiberMaxArcSegmentLengthFOver, FiberStartLengthF, FiberStartLengthFOver, FiberSlowLengthF, FiberSlowLengthFOver, FiberTensionLengthF, FiberTensionLengthFOver, FiberAfterCutExtrusionMultP, FiberAfterCutExtrusionMultPOver, DoZHop, DoZHopOver, DoAvoidCrossingPerimeters, DoAvoidCrossingPerimetersOver, AvoidCrossingInnerOffsetCoeff, AvoidCrossingInnerOffsetCoeffOver, AvoidCrossingOuterOffsetCoeff, AvoidCrossingOuterOffsetCoeffOver, DoRetractOnlyWhenCrossingPerimeters, DoRetractOnlyWhenCrossingPerimetersOver, DoRetractOnLayerChange, DoRetractOnLayerChangeOver, DoCoastAtEnd, DoCoastAtEndOver, DoWipeNozzle, DoWipeNozzleOver, InfillPSolidExtrusionMultP, InfillPSolidExtrusionMultPOver, InfillPSolidEWCoeff, InfillPSolidEWCoeffOver, InfillSBottomTopLayerCount, InfillSBottomTopLayerCountOver, InfillPSolidFillAngle, InfillPSolidFillAngleOver, InfillPSolidFillAngleStep, InfillPSolidFillAngleStepOver, InfillPSolidDoThinLayersOnTop, InfillPSolidDoThinLayersOnTopOver, InfillPSolidSpeedStep, InfillPSolidSpeedOver, InfillFCellularEW, InfillFCellularEWOver, InfillFCellularExtrusionFPercent, InfillFCellularExtrusionFPercentOver, InfillFCellularSpeedCoeff, InfillFCellularSpeedCoeffOver, InfillFCellularMinSegmentLength, InfillFCellularMinSegmentLengthOver, InfillFCellularExtendIntoPerimeters, InfillFCellularExtendIntoPerimetersOver, InfillFSolidEW, InfillFSolidEWOver, InfillFSolidExtrusionFPercent, InfillFSolidExtrusionFPercentOver, InfillFSolidSpeedCoeff, InfillFSolidSpeedCoeffOver, InfillFSolidMinSegmentLength, InfillFSolidMinSegmentLengthOver, InfillFSolidExtendIntoPerimeters, InfillFSolidExtendIntoPerimetersOver, GenerateFiberInfill, GenerateFiberInfillOver, InfillFType, InfillFTypeOver, InfillFRhombicFillDensity, InfillFRhombicFillDensityOver, InfillFRhombicFirstRibAngle, InfillFRhombicFirstRibAngleOver, InfillFRhombicSecondRibAngle, InfillFRhombicSecondRibAngleOver, InfillFAnisogridFillDensity, InfillFAnisogridFillDensityOver, InfillFAnisogridFillAngle, InfillFAnisogridFillAngleOver, InfillFAnisogridRibsAngle, InfillFAnisogridRibsAngleOver, InfillFIsogridFillDensity, InfillFIsogridFillDensityOver, InfillFIsogridFillAngle, InfillFIsogridFillAngleOver, InfillFSolidAngleList, InfillFSolidAngleListOver, InfillFAnisogridRibPlacement, InfillFAnisogridRibPlacementOver, GenerateOverhangInsets, GenerateOverhangInsetsOver, OverhangInsetPFlowMultiplier, OverhangInsetPFlowMultiplierOver, OverhangInsetPSpeed, OverhangInsetPSpeedOver, GenerateOverhangInfill, GenerateOverhangInfillOver, OverhangInfillPExtrusionMult, OverhangInfillPExtrusionMultOver, OverhangInfillPSpeed, OverhangInfillPSpeedOver, OverhangInfillPFanSpeed, OverhangInfillPFanSpeedOver, OverhangInfillPOverrideFanSpeed, OverhangInfillPOverrideFanSpeedOver, GenerateSkirt, GenerateSkirtOver, SkirtExtrusionMultP, SkirtExtrusionMultPOver, SkirtDistance, SkirtDistanceOver, SkirtLoops, SkirtLoopsOver " +
", GenerateSupport, GenerateSupportOver, SupportExtrusionMultP, SupportExtrusionMultPOver, SupportEWCoeff, SupportEWCoeffOver, SupportFillType, SupportFillTypeOver, SupportFillDensity, SupportFillDensityOver, SupportFillAngle, SupportFillAngleOver, SupportShellLoopsCount, SupportShellLoopsCountOver, SupportSpeed, SupportSpeedOver, SupportDoAirgaps, SupportDoAirgapsOver, SupportAirGapTop, SupportAirGapTopOver, SupportAirGapBottom, SupportAirGapBottomOver, SupportXYDistance, SupportXYDistanceOver, SelfSupportDistanceCoeff, SelfSupportDistanceCoeffOver, GenerateInternalSupport, GenerateInternalSupportOver, GenerateWipeTower, GenerateWipeTowerOver, WipeTowerPosX, WipeTowerPosXOver, WipeTowerPosY, WipeTowerPosYOver, WipeTowerWidth, WipeTowerWidthOver, WipeTowerLength, WipeTowerLengthOver, WipeTowerLoopsCount, WipeTowerLoopsCountOver, WipeTowerBrimLoopsCount, WipeTowerBrimLoopsCountOver, Name, NameOver, AllowGenerateFiber, AllowGenerateFiberOver, UseLayupRules, UseLayupRulesOver, IsUniversal, IsUniversalOver, GUID, EditionPackage)" +
"SELECT InfillPCellularExtrusionMultP, InfillPCellularExtrusionMultPOver, InfillPCellularEWCoeff, InfillPCellularEWCoeffOver, InfillPCellularFillType, InfillPCellularFillTypeOver, InfillPCellularFillDensity, InfillPCellularFillDensityOver, InfillPCellularFillAngle, InfillPCellularFillAngleOver, InfillPCellularFillAngleStep, InfillPCellularFillAngleStepOver, InfillPCellularSpeed, InfillPCellularSpeedOver, Inset0ExtrusionMultP, Inset0ExtrusionMultPOver, Inset0EWCoeff, Inset0EWCoeffOver, Inset0Count, Inset0CountOver, Inset0Speed, Inset0SpeedOver, OuterContourExpansion, OuterContourExpansionOver, HolesExpansion, HolesExpansionOver, FLExtrusionMultP, FLExtrusionMultPOver, FLEWCoeff, FLEWCoeffOver, FLThickness, FLThicknessOver, FLSpeed, FLSpeedOver, GenerateSupportTopInterface, GenerateSupportTopInterfaceOver, GenerateSupportBottomInterface, GenerateSupportBottomInterfaceOver, SupportTopInterfaceLayerCount, SupportTopInterfaceLayerCountOver, SupportBottomInterfaceLayerCount, SupportBottomInterfaceLayerCountOver, SupportInterfaceExtrusionMultrP, SupportInterfaceExtrusionMultrPOver, SupportInterfaceShellLoopsCount, SupportInterfaceShellLoopsCountOver, SupportInterfaceEWCoeff, SupportInterfaceEWCoeffOver, SupportInterfaceFillDensity, SupportInterfaceFillDensityOver, SupportInterfaceSpeed, SupportInterfaceSpeedOver, SupportInterfaceFillType, SupportInterfaceFillTypeOver, MacroLayerHeight, MacroLayerHeightOver, Inset0RatioToMacro, Inset0RatioToMacroOver, InsetXPRatioToMacro, InsetXPRatioToMacroOver, InfillRatioToMacro, InfillRatioToMacroOver, SupportThickRatioToMacro, SupportThickRatioToMacroOver, InfillExtensionIntoPerimeters, InfillExtensionIntoPerimetersOver, MinLayerTimeForSlowing, MinLayerTimeForSlowingOver, InsetTrimRatio, InsetTrimRatioOver, IsBelmetoApproved, IsBelmetoApprovedOver, Version, VersionOver, Description, DescriptionOver, InsetXPExtrusionMultP, InsetXPExtrusionMultPOver, InsetXPEWCoeff, InsetXPEWCoeffOver, InsetXPCount, InsetXPCountOver, InsetXPSpeed, InsetXPSpeedOver, GenerateFiberPerimeters, GenerateFiberPerimetersOver, InsetFOuterCount, InsetFOuterCountOver, InsetFInnerCount, InsetFInnerCountOver, InsetXPOuterWithFiberCount, InsetXPOuterWithFiberCountOver, InsetXPInnerWithFiberCount, InsetXPInnerWithFiberCountOver, InsetXFEW, InsetXFEWOver, InsetXFExtrusionFPercent, InsetXFExtrusionFPercentOver, InsetXFSpeedCoeff, InsetXFSpeedCoeffOver, GenerateBrim, GenerateBrimOver, BrimEWCoeff, BrimEWCoeffOver, BrimExtrusionMultP, BrimExtrusionMultPOver, BrimLoops, BrimLoopsOver, FiberDoZHopAfterCut, FiberDoZHopAfterCutOver, FiberPrintOrder, FiberPrintOrderOver, FiberStartMaxSpeedF, FiberStartMaxSpeedFOver, FiberStartMinSpeedF, FiberStartMinSpeedFOver, FiberStartMinLimitSpeedF, FiberStartMinLimitSpeedFOver, FiberNormalMaxSpeedF, FiberNormalMaxSpeedFOver, FiberNormalMinSpeedF, FiberNormalMinSpeedFOver, FiberNormalMinLimitSpeedF, FiberNormalMinLimitSpeedFOver, FiberFinishMaxSpeedF, FiberFinishMaxSpeedFOver, FiberFinishMinSpeedF, FiberFinishMinSpeedFOver, FiberFinishMinLimitSpeedF, FiberFinishMinLimitSpeedFOver, FiberMinRadiusF, FiberMinRadiusFOver, FiberMaxArcSegmentLengthF, FiberMaxArcSegmentLengthFOver, FiberStartLengthF, FiberStartLengthFOver, FiberSlowLengthF, FiberSlowLengthFOver, FiberTensionLengthF, FiberTensionLengthFOver, FiberAfterCutExtrusionMultP, FiberAfterCutExtrusionMultPOver, DoZHop, DoZHopOver, DoAvoidCrossingPerimeters, DoAvoidCrossingPerimetersOver, AvoidCrossingInnerOffsetCoeff, AvoidCrossingInnerOffsetCoeffOver, AvoidCrossingOuterOffsetCoeff, AvoidCrossingOuterOffsetCoeffOver, DoRetractOnlyWhenCrossingPerimeters, DoRetractOnlyWhenCrossingPerimetersOver, DoRetractOnLayerChange, DoRetractOnLayerChangeOver, DoCoastAtEnd, DoCoastAtEndOver, DoWipeNozzle, DoWipeNozzleOver, InfillPSolidExtrusionMultP, InfillPSolidExtrusionMultPOver, InfillPSolidEWCoeff, InfillPSolidEWCoeffOver, InfillSBottomTopLayerCount, InfillSBottomTopLayerCountOver, InfillPSolidFillAngle, InfillPSolidFillAngleOver, InfillPSolidFillAngleStep, InfillPSolidFillAngleStepOver, InfillPSolidDoThinLayersOnTop, InfillPSolidDoThinLayersOnTopOver, InfillPSolidSpeedStep, InfillPSolidSpeedOver, InfillFCellularEW, InfillFCellularEWOver, InfillFCellularExtrusionFPercent, InfillFCellularExtrusionFPercentOver, InfillFCellularSpeedCoeff, InfillFCellularSpeedCoeffOver, InfillFCellularMinSegmentLength, InfillFCellularMinSegmentLengthOver, InfillFCellularExtendIntoPerimeters, InfillFCellularExtendIntoPerimetersOver, InfillFSolidEW, InfillFSolidEWOver, InfillFSolidExtrusionFPercent, InfillFSolidExtrusionFPercentOver, InfillFSolidSpeedCoeff, InfillFSolidSpeedCoeffOver, InfillFSolidMinSegmentLength, InfillFSolidMinSegmentLengthOver, InfillFSolidExtendIntoPerimeters, InfillFSolidExtendIntoPerimetersOver, GenerateFiberInfill, GenerateFiberInfillOver, InfillFType, InfillFTypeOver, InfillFRhombicFillDensity, InfillFRhombicFillDensityOver, InfillFRhombicFirstRibAngle, InfillFRhombicFirstRibAngleOver, InfillFRhombicSecondRibAngle, InfillFRhombicSecondRibAngleOver, InfillFAnisogridFillDensity, InfillFAnisogridFillDensityOver, InfillFAnisogridFillAngle, InfillFAnisogridFillAngleOver, InfillFAnisogridRibsAngle, InfillFAnisogridRibsAngleOver, InfillFIsogridFillDensity, InfillFIsogridFillDensityOver, InfillFIsogridFillAngle, InfillFIsogridFillAngleOver, InfillFSolidAngleList, InfillFSolidAngleListOver, InfillFAnisogridRibPlacement, InfillFAnisogridRibPlacementOver, GenerateOverhangInsets, GenerateOverhangInsetsOver, OverhangInsetPFlowMultiplier, OverhangInsetPFlowMultiplierOver, OverhangInsetPSpeed, OverhangInsetPSpeedOver, GenerateOverhangInfill, GenerateOverhangInfillOver, OverhangInfillPExtrusionMult, OverhangInfillPExtrusionMultOver, OverhangInfillPSpeed, OverhangInfillPSpeedOver, OverhangInfillPFanSpeed, OverhangInfillPFanSpeedOver, OverhangInfillPOverrideFanSpeed, OverhangInfillPOverrideFanSpeedOver, GenerateSkirt, GenerateSkirtOver, SkirtExtrusionMultP, SkirtExtrusionMultPOver, SkirtDistance, SkirtDistanceOver, SkirtLoops, SkirtLoopsOver " +
", GenerateSupport, GenerateSupportOver, SupportExtrusionMultP, SupportExtrusionMultPOver, SupportEWCoeff, SupportEWCoeffOver, SupportFillType, SupportFillTypeOver, SupportFillDensity, SupportFillDensityOver, SupportFillAngle, SupportFillAngleOver, SupportShellLoopsCount, SupportShellLoopsCountOver, SupportSpeed, SupportSpeedOver, SupportDoAirgaps, SupportDoAirgapsOver, SupportAirGapTop, SupportAirGapTopOver, SupportAirGapBottom, SupportAirGapBottomOver, SupportXYDistance, SupportXYDistanceOver, SelfSupportDistanceCoeff, SelfSupportDistanceCoeffOver, GenerateInternalSupport, GenerateInternalSupportOver, GenerateWipeTower, GenerateWipeTowerOver, WipeTowerPosX, WipeTowerPosXOver, WipeTowerPosY, WipeTowerPosYOver, WipeTowerWidth, WipeTowerWidthOver, WipeTowerLength, WipeTowerLengthOver, WipeTowerLoopsCount, WipeTowerLoopsCountOver, WipeTowerBrimLoopsCount, WipeTowerBrimLoopsCountOver, Name, NameOver, AllowGenerateFiber, AllowGenerateFiberOver, UseLayupRules, UseLayupRulesOver, IsUniversal, IsUniversalOver, GUID, EditionPackage FROM Profile";
                    // INSERT ... SELECT pairs columns by position, not by name. The two lists name
                    // the same columns in the same order, so each value lands in its same-named
                    // column. If Profile lacks any listed column, SQLite fails the statement with
                    // no-such-column and the step rolls back. A NULL in a NOT NULL column or a
                    // repeated GUID aborts the whole copy the same way. EditionPackage is copied
                    // explicitly, so its DEFAULT does not apply here: an old NULL fails NOT NULL
                    // instead of becoming 4.
                    command.ExecuteNonQuery();
                    //Remove old table
                    command.CommandText = "DROP TABLE Profile;";
                    // Runs only after every row has been copied. Any column of the old Profile
                    // that the copy did not name is lost at this point, and indexes and triggers
                    // defined on Profile are removed along with it. Because this is still inside
                    // the open transaction, a later failure can still restore the table.
                    command.ExecuteNonQuery();
                    //Rename new to old table
                    command.CommandText = "ALTER TABLE ProfileNew RENAME TO Profile;";
                    // The rename must come after the drop, because the name Profile has to be
                    // free; in the reverse order SQLite would fail because the name is already
                    // taken. Once renamed, code that queries Profile sees the new column set under
                    // the unchanged table name.
                    command.ExecuteNonQuery();
                }
                //Return foreign key support
                command.CommandText = "PRAGMA foreign_keys = ON;";
                // Runs whether or not the rebuild block ran, so the setting switched off at the
                // start is turned back on in both paths before the commit.
                command.ExecuteNonQuery();
                // user_version is an integer stored in the SQLite database header, and this step
                // writes 4 into it to record the schema version. The write happens before Commit,
                // inside the transaction, so a rollback also restores the previous value and the
                // stored number stays in step with the actual table layout.
                command.CommandText = "PRAGMA user_version = 4";
                // A failure here still lands in the catch block, which also rolls back the table
                // rebuild, even though the rebuild itself succeeded.
                command.ExecuteNonQuery();
                // Commit makes the new table, the dropped old one and the version stamp permanent
                // together. If Commit throws, control jumps to the catch, which attempts a
                // rollback and returns false without touching version.
                transation.Commit();
                // The caller's counter is updated only after the commit has returned. A caller
                // that passes 3 gets 4 back on success, and still has 3 after any failure. This
                // keeps the in-memory version from claiming a schema change the database does not
                // have.
                version=4;
            }
            catch (Exception)
            {
                // Undoes the CREATE, INSERT, DROP, RENAME and user_version write made so far. The
                // caught exception is discarded, so its message and type are not available to the
                // caller, who only receives false. An exception thrown by Rollback itself is not
                // caught here and propagates out of Up.
                transation.Rollback();
                // version is not assigned on this path, so the caller still holds the value it
                // passed in and can tell that the database was left at its earlier schema.
                return false;
            }
            // Reached only after Commit and the version assignment have both completed. That
            // covers both a full rebuild and the case where no Profile table was found.
            return true;
        }
    }
}
