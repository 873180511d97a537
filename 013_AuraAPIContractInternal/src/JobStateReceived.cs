/*
 * Reports a job's state and file name for a client, with two lists of consumption values: one for
 * plastic and one for fiber.
 */
using System;
using System.Collections.Generic;

namespace Aura.API.Contract.Internal;

public class JobStateReceived
{
    public Guid JobId { get; init; }
    public Guid? PrinterId { get; set; }
    public string ClientId { get; }
    public string Filename { get; }
    public JobState JobState { get; }
    /// <summary>
    /// Both lists are stored by reference and stay settable, so later changes to the passed lists,
    /// or replacing them, show through this message.
    /// </summary>
    public List<double> PlasticMConsumptions { get; set; }
    public List<double> FiberMConsumptions { get; set; }
    

    public JobStateReceived(Guid jobId, string clientId, string filename, JobState jobState, List<double> plasticMConsumptions, List<double> fiberMConsumptions)
    {
        JobId = jobId;
        ClientId = clientId;
        Filename = filename;
        JobState = jobState;
        PlasticMConsumptions = plasticMConsumptions;
        FiberMConsumptions = fiberMConsumptions;
    }
}
