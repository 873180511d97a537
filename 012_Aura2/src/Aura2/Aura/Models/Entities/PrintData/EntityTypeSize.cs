/*
 * Holds four fixed sizes of an entity type: first-layer height and width, then regular height and
 * width. The parameterless constructor leaves all four at zero; the getters are virtual, so
 * subclasses may supply other values.
 */
using Newtonsoft.Json;


namespace Aura2.Aura.Models.Entities.PrintData;

public class EntityTypeSize
{
    private readonly double axra;
    private readonly double axrb;
    private readonly double axrc;
    private readonly double axrd;

    public virtual double FirstLayerHeight
    {
        get { return axra; }
    }

    public virtual double FirstLayerWidth
    {
        get { return axrb; }
    }

    public virtual double Height
    {
        get { return axrc; }
    }

    public virtual double Width
    {
        get { return axrd; }
    }

    public EntityTypeSize() { }

    public EntityTypeSize(double firstLayerHeight, double firstLayerWidth, double height, double width)
    {
        axra = firstLayerHeight;
        axrb = firstLayerWidth;
        axrc = height;
        axrd = width;
    }
}
