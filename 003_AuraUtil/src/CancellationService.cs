/*
 * Holds a replaceable cancellation source so work can be cancelled and then restarted with a fresh
 * token.
 */
using System.Threading;

namespace Aura.Util
{
    public class CancellationService : ICancellationService
    {
        private CancellationTokenSource _cts;
        
        public CancellationToken CancellationToken => _cts.Token;
    
        public CancellationService() {
            _cts = new CancellationTokenSource();
            Reset();
        }

        /// <summary>
        /// Tokens read before Reset belong to the disposed source, so callers must read
        /// CancellationToken again afterwards.
        /// </summary>
        public void Reset() {
            _cts.Dispose();
            _cts = new CancellationTokenSource();
        }

        public void Cancel() {
            _cts.Cancel();
        }
    }
}
