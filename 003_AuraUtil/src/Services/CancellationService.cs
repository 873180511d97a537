/*
 * Cancellation holder with an overridable Token; Cancel signals the current source and Reset swaps
 * in a new one.
 */
using System.Threading;

namespace Aura.Util.Services;

public class CancellationService : ICancellationService
{
    private CancellationTokenSource _source;
    
    public virtual CancellationToken Token => _source.Token;

    public CancellationToken CancellationToken => Token;

    public CancellationService()
    {
        _source = new();
    }

    public void Cancel()
    {
        _source.Cancel();
    }

    public void Reset()
    {
        // Tokens read before Reset stay tied to the previous source and see no later Cancel.
        _source = new();
    }
}
