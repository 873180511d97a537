/*
 * A shared cancellation token that can be cancelled, then reset.
 */
namespace Aura.Util;

public interface ICancellationService
{
    CancellationToken CancellationToken { get; }
    void Reset();
    void Cancel();
}
