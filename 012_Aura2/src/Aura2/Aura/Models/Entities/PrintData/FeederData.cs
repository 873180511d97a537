/*
 * Records a feeder's index and type, fixed at construction; the protected parameterless
 * constructor, for subclasses, leaves the index 0 and the type at its default.
 */
using Aura2.Aura.Models.Enums;


namespace Aura2.Aura.Models.Entities.PrintData;

public class FeederData
{
    private readonly FeederType axri;
    private readonly int axrj;
    public FeederType Type
    {
        get { return axri; }
    }

    public int Index
    {
        get { return axrj; }
    }

    protected FeederData() { }

    public FeederData(int index, FeederType feederType)
    {
        axrj = index;
        axri = feederType;
    }
}
