/*
 * Mutable entity recording how much of one material an archived job consumed. It carries the job
 * both as an identifier and as an object reference. Every property except the identifier can be
 * reassigned after construction.
 */
using System;
using Aura.API.Contract;

namespace Aura.Printing.Domain.Entities;

public class MaterialConsumptionArchive
{
    private readonly Guid _id;
    /// <summary>
    /// Kept separately from the JobArchieve reference below. Setting one never updates the other.
    /// </summary>
    private Guid _jobArchiveId;
    private string _materialName;
    private double _consumed;
    private MaterialType _materialType;

    public virtual Guid Id
    {
        get => _id;
        init => _id = value;
    }

    public virtual Guid JobArchiveId
    {
        get => _jobArchiveId;
        set => _jobArchiveId = value;
    }

    public virtual string MaterialName
    {
        get => _materialName;
        set => _materialName = value;
    }

    public virtual double Consumed
    {
        get => _consumed;
        set => _consumed = value;
    }

    public virtual MaterialType MaterialType
    {
        get => _materialType;
        set => _materialType = value;
    }
    
    /// <summary>
    /// The constructor does not set this property, so it stays null until something assigns it.
    /// </summary>
    public JobArchieve JobArchieve { get; set; }

    /// <summary>
    /// Stores every argument as given. The JobArchieve reference is left unset.
    /// </summary>
    public MaterialConsumptionArchive(
        Guid id,
        Guid jobArchiveId,
        string materialName,
        double consumed,
        MaterialType materialType)
    {
        _id = id;
        _jobArchiveId = jobArchiveId;
        _materialName = materialName;
        _consumed = consumed;
        _materialType = materialType;
    }
}
