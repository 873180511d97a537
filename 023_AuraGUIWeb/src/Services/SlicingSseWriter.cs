/*
 * Turns the slicer's asynchronous text output into string chunks of at most 16,384 characters on a
 * bounded channel that the streaming controller reads. Writes wait while eight chunks are queued,
 * and surrogate pairs are never split across chunks. Synchronous Write is refused and FlushAsync
 * only checks cancellation. Complete, which Dispose also calls, ends the channel, optionally with
 * an error.
 */
using System.Text;
using System.Threading.Channels;

namespace Aura.GUI.Web.Services
{
    internal sealed class SlicingSseWriter : TextWriter
    {
        private const int ChunkCharacters = 16 * 1024;
        private readonly CancellationToken _cancellation;
        private char? _pendingHighSurrogate;
        private CancellationToken _producerCancellation;
        private CancellationTokenSource? _writeCancellationSource;

        // Bounding the channel preserves the native slicer's backpressure until Kestrel can send data.
        private readonly Channel<string> _chunks = Channel.CreateBounded<string>(new BoundedChannelOptions(8)
        {
            SingleReader = true,
            SingleWriter = true,
            FullMode = BoundedChannelFullMode.Wait
        });

        public SlicingSseWriter(CancellationToken cancellation)
        {
            _cancellation = cancellation;
        }

        public override Encoding Encoding => Encoding.UTF8;

        public ChannelReader<string> Chunks => _chunks.Reader;

        public override void Write(string? value)
        {
            throw new InvalidOperationException(
                "Streaming requires an algorithm DLL with asynchronous G-code output support.");
        }

        public override async Task WriteAsync(ReadOnlyMemory<char> buffer,
            CancellationToken cancellationToken = default)
        {
            var writeCancellation = GetWriteCancellationToken(cancellationToken);

            while (!buffer.IsEmpty)
            {
                writeCancellation.ThrowIfCancellationRequested();
                // Example: 20,000 characters become chunks of 16,384 and 3,616. If the first chunk
                // ends in a high surrogate, that character is held back, giving 16,383 and 3,617.
                var length = Math.Min(ChunkCharacters, buffer.Length);
                var text = buffer[..length].ToString();
                buffer = buffer[length..];

                if (_pendingHighSurrogate is { } highSurrogate)
                {
                    text = highSurrogate + text;
                    _pendingHighSurrogate = null;
                }

                // text has at least one character here because buffer was non-empty.
                if (char.IsHighSurrogate(text[^1]))
                {
                    _pendingHighSurrogate = text[^1];
                    text = text[..^1];
                }

                if (text.Length > 0)
                {
                    await _chunks.Writer.WriteAsync(text, writeCancellation).ConfigureAwait(false);
                }
            }
        }

        public override Task WriteAsync(string? value)
        {
            // A null value writes nothing, and string writes use the constructor's token.
            return value == null ? Task.CompletedTask : WriteAsync(value.AsMemory(), _cancellation);
        }

        public override Task FlushAsync(CancellationToken cancellationToken)
        {
            // Nothing is buffered inside the writer, since chunks go straight to the channel, so
            // flushing only checks cancellation.
            cancellationToken.ThrowIfCancellationRequested();
            _cancellation.ThrowIfCancellationRequested();
            return Task.CompletedTask;
        }

        // Completion must run even when the consumer cancelled; otherwise the producer can block in WriteAsync.
        public void Complete(Exception? error = null)
        {
            // A leftover high surrogate means the output ended mid-pair. It is reported as an
            // error unless an error was already given.
            if (_pendingHighSurrogate is not null && error is null)
            {
                error = new InvalidDataException("G-code ended with an incomplete Unicode character.");
            }

            // TryComplete returns false after the first completion, so repeated calls from the
            // producer, the controller and Dispose are harmless, and the first error wins.
            _chunks.Writer.TryComplete(error);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Complete();
                _writeCancellationSource?.Dispose();
                _writeCancellationSource = null;
            }

            base.Dispose(disposing);
        }

        private CancellationToken GetWriteCancellationToken(CancellationToken cancellationToken)
        {
            _cancellation.ThrowIfCancellationRequested();
            cancellationToken.ThrowIfCancellationRequested();

            // Avoids a linked source on every write. No caller token, or the constructor token
            // itself, uses the constructor token, and a non-cancelable constructor token uses the
            // caller's. Otherwise one linked source is cached and rebuilt only when the caller's
            // token changes.
            if (!cancellationToken.CanBeCanceled || cancellationToken == _cancellation)
            {
                return _cancellation;
            }

            if (!_cancellation.CanBeCanceled)
            {
                return cancellationToken;
            }

            if (_writeCancellationSource is null || cancellationToken != _producerCancellation)
            {
                _writeCancellationSource?.Dispose();
                _producerCancellation = cancellationToken;
                _writeCancellationSource =
                    CancellationTokenSource.CreateLinkedTokenSource(_cancellation, cancellationToken);
            }

            return _writeCancellationSource.Token;
        }
    }
}
