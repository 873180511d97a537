/*
 * Wraps a sequence of source responses, exposed as JobSources and stored without copying.
 */
using System.Collections.Generic;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponseSources
{
    public IEnumerable<ResponseSource> JobSources { get; }

    public ResponseSources(IEnumerable<ResponseSource> jobSources)
    {
        JobSources = jobSources;
    }
}
