/*
 * Defines the command to run a job on a printer. Job id, printer id and file name are required,
 * and duration and material consumption lists are optional init values. ClientId stays settable
 * after construction.
 */
using System;
using System.Collections.Generic;

namespace Aura.API.Contract.Internal;

public class ConsumptionData
{
    public string MaterialName { get; }
    public double Count { get; }

    public MaterialType MaterialType { get; }

    public ConsumptionData(string materialName, double count, MaterialType materialType)
    {
        MaterialName = materialName;
        Count = count;
        MaterialType = materialType;
    }
}

public class InvokeJob
{
    public Guid JobId { get; }
    public Guid PrinterId { get; }

    public string Filename { get; }
    
    public TimeSpan? Duration { get; init; }

    /// <summary>
    /// Each int key maps to a list of consumption entries; the property is null when not supplied.
    /// </summary>
    public Dictionary<int, List<ConsumptionData>>? Consumptions { get; init; }

    public string? ClientId { get; set; }

    public InvokeJob(Guid jobId, Guid printerId, string filename)
    {
        JobId = jobId;
        PrinterId = printerId;
        Filename = filename;
    }
}
