/*
 * Describes a printer model by id, name and an extruder diameter value; the id is fixed after
 * construction while the other two can change.
 */
namespace Aura.Printing.Domain.Entities;

public class PrinterModel
{
    private readonly Guid _id;
    private string _name;
    private double _extruderDiameterM;

    public virtual Guid Id
    {
        get => _id;
        init => _id = value;
    }

    public virtual string Name
    {
        get => _name;
        set => _name = value;
    }

    public virtual double ExtruderDiameterM
    {
        get => _extruderDiameterM;
        set => _extruderDiameterM = value;
    }

    /// <summary>
    /// ExtruderDiameterM is not a constructor argument, so it stays 0 until set.
    /// </summary>
    public PrinterModel(Guid id, string name)
    {
        _id = id;
        _name = name;
    }
}
