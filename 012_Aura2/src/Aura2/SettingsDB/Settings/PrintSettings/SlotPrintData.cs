/*
 * An immutable holder grouping a slot's kind with its extruder print data and material print data;
 * the list is stored by reference, so later changes made through the caller's list show up here.
 */
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.SettingsDB.Enums;
using System;
using System.Collections.Generic;

namespace Aura2.SettingsDB.Settings.PrintSettings
{
    public class SlotPrintData
    {
        public SlotDataType Type { get; private set; }
        public ExtruderPrintData Extruder { get; private set; }

        public List<MaterialPrintData> Materials { get; private set; }
        /// <summary>
        /// No argument is checked, so null values are stored as given.
        /// </summary>
        public SlotPrintData(SlotDataType type, ExtruderPrintData extruder, List<MaterialPrintData> materials)
        {
            this.Type = type;
            this.Extruder = extruder;
            this.Materials = materials;
        }
    }
}
