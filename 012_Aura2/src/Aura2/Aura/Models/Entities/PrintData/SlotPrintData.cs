/*
 * Serializable snapshot of one slot for output: its slicing type, extruder and material list. Only
 * the constructor assigns them, through private setters, and the list is kept as the same
 * reference the caller passed.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Aura2.Aura.Models.Enums;


namespace Aura2.Aura.Models.Entities.PrintData;

public class SlotPrintData
{
    private SlotSlicingType axrz;
    private ExtruderPrintData axsa;
    private List<MaterialPrintData> axsb;

    public SlotSlicingType Type
    {
        get { return axrz; }
        private set { axrz = value; }
    }

    public ExtruderPrintData Extruder
    {
        get { return axsa; }
        private set { axsa = value; }
    }

    public List<MaterialPrintData> Materials
    {
        get { return axsb; }
        private set { axsb = value; }
    }

    [JsonConstructor]
    public SlotPrintData(SlotSlicingType type, ExtruderPrintData extruder, List<MaterialPrintData> materials)
    {
        Type = type;
        Extruder = extruder;
        Materials = materials;
    }
}
