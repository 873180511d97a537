namespace Aura.Models.Entities.Project;

/// <summary>
///     Шаг траектории
/// </summary>
public class ToolpathStep
{
    /// <summary>
    /// All fields are mutable, so steps can be shifted in place after they are built.
    /// </summary>
    public ToolpathStep(double x, double y, double z, int layerIndex, int lineIndex, int lineType)
    {
        X = x;
        Y = y;
        Z = z;
        LayerIndex = layerIndex;
        // LayerIndex and LineIndex are positions in separate containers, so they stay valid only
        // while those containers keep their order.
        LineIndex = lineIndex;
        LineType = lineType;
    }

    /// <summary>
    ///     Координата X точки после преобразования шага
    /// </summary>
    public double X { get; set; }

    /// <summary>
    ///     Координата Y точки после преобразования шага
    /// </summary>
    public double Y { get; set; }

    /// <summary>
    ///     Координата Z точки после преобразования шага
    /// </summary>
    public double Z { get; set; }

    /// <summary>
    ///     Индекс слоя в контейнере Layers, к которому относится точка
    /// </summary>
    public int LayerIndex { get; set; }

    /// <summary>
    ///     Индекс линии в контейнере Lines, к которой относится точка
    /// </summary>
    public int LineIndex { get; set; }

    /// <summary>
    ///     Тип линии, к которой относится точка
    /// </summary>
    public int LineType { get; set; }
}
