#nullable enable

using System;
using System.Collections.Generic;
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Settings;

namespace Aura2.SettingsDB.Models
{
    /// <summary>
    /// The names and sections the engine reads a session set under: the sizes and postprocessor
    /// of the block builders, and the G-code, flow and expert sections of the slicing engine.
    /// </summary>
    public partial class SessionSet
    {
        public Dictionary<EntityType, EntityTypeSize>? EntityTypeSizes => EntitySizes;

        public PostprocessorType Postprocessor => PPType;

        public ProfilePP ProfilePP => Profile;

        public PrinterSettings PrinterSettings => Printer;

        /// <summary>
        /// G-code output options; the polygon optimizer runs only when an option is set and not
        /// disabled.
        /// </summary>
        public GCodeSection GCode { get; } = new();

        /// <summary>
        /// Flow values taken from the slots: the outer shell is printed by the Inset0 slot.
        /// </summary>
        public FlowSection FlowSettings => new(this);

        /// <summary>
        /// Times the printer stays unloaded at the start and the end of a print, in seconds; the
        /// engine replaces them with the run's own shift times when those are given.
        /// </summary>
        public ExpertSection Expert { get; } = new();

        /// <summary>
        /// The depth the meshes are sliced at; no caller shows which setting gives it.
        /// </summary>
        public int GetSlicingDepth() => throw new NotSupportedException(
            "SessionSet.GetSlicingDepth: the setting it reads is not shown by any caller in this repository.");

        public class GCodeSection
        {
            public PolygonOptimizerOption? PolygonOptimizerOption { get; set; }
        }

        public class PolygonOptimizerOption
        {
            public bool IsDisabled { get; set; }
        }

        public class FlowSection
        {
            private readonly SessionSet _set;

            public FlowSection(SessionSet set) => _set = set;

            public double OuterShellCoilNozzleDiameter => ((ExtruderPSettings)_set.Inset0Slot.Extruder).NozzleDiameter.Total;
        }

        public class ExpertSection
        {
            public double UnloadedStartingSeconds { get; set; }
            public double UnloadedEndingSeconds { get; set; }
        }
    }
}
