/*
 * Mutable entity holding a count of one named material for a source and extruder index, along with
 * the material's type. Each property reads and writes its own backing field. Only the identifier
 * is fixed once the object is built.
 */
using System;
using Aura.API.Contract;

namespace Aura.Printing.Domain.Entities;

public class MaterialConsumption
{
    /// <summary>
    /// Readonly backing field, so only the constructor and Id's init accessor can assign it.
    /// </summary>
    private readonly Guid _id;
    private Guid _sourceId;
    private string _materialName;
    private string _extruderIndex;
    private double _count;
    private MaterialType _materialType;

    public virtual Guid Id
    {
        get => _id;
        init => _id = value;
    }

    public virtual Guid SourceId
    {
        get => _sourceId;
        set => _sourceId = value;
    }

    public virtual string MaterialName
    {
        get => _materialName;
        set => _materialName = value;
    }

    public virtual string ExtruderIndex
    {
        get => _extruderIndex;
        set => _extruderIndex = value;
    }

    public virtual double Count
    {
        get => _count;
        set => _count = value;
    }

    public virtual MaterialType MaterialType
    {
        get => _materialType;
        set => _materialType = value;
    }

    /// <summary>
    /// Copies each argument into its field unchanged. Nothing is checked, so null strings or a
    /// negative count are stored as given.
    /// </summary>
    public MaterialConsumption(
        Guid id,
        Guid sourceId,
        string materialName,
        string extruderIndex,
        double count,
        Aura.API.Contract.MaterialType materialType)
    {
        _id = id;
        _sourceId = sourceId;
        _materialName = materialName;
        _extruderIndex = extruderIndex;
        _count = count;
        _materialType = materialType;
    }
}
