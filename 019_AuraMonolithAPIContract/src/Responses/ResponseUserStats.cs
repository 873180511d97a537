/*
 * Wraps a sequence of user statistics and stores the given reference without copying it.
 */
using System.Collections.Generic;

namespace Aura.Monolith.API.Contract.Responses;

public class ResponseUserStats
{
    public IEnumerable<ResponseUserStat> Stats { get; }
    
    public ResponseUserStats(IEnumerable<ResponseUserStat> stats)
    {
        Stats = stats;
    }
}
