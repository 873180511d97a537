/*
 * Pairs an extruder's slot index with its name; both are set once in the constructor and read-only
 * afterwards.
 */
namespace Aura2.Aura.Models.Entities.PrintData;

public class ExtruderPrintData
{
    private readonly int axre;
    private readonly string axrf;

    public int Index
    {
        get { return axre; }
    }

    public string Name
    {
        get { return axrf; }
    }

    public ExtruderPrintData(int index, string name)
    {
        axre = index;
        axrf = name;
    }
}
