#nullable disable
namespace NLog.Common
{
    using System;

    /// <summary>
    /// Implements a buffer of <see cref="LogEventInfo"/> objects.
    /// </summary>
    [Obsolete("Use AsyncRequestQueue instead. Marked obsolete on NLog 5.0")]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class LogEventInfoBuffer
    {
        private readonly object _lockObject = new object();
        private readonly bool _growAsNeeded;
        private readonly int _growLimit;
        private AsyncLogEventInfo[] _buffer;
        private int _head;
        private int _tail;
        private int _count;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogEventInfoBuffer" /> class.
        /// </summary>
        /// <param name="size">Buffer size.</param>
        /// <param name="growAsNeeded">Whether buffer should grow as it becomes full.</param>
        /// <param name="growLimit">The maximum number of items that the buffer can grow to.</param>
        public LogEventInfoBuffer(int size, bool growAsNeeded, int growLimit)
        {
            _growAsNeeded = growAsNeeded;
            _buffer = new AsyncLogEventInfo[size];
            _growLimit = growLimit;
            _head = 0;
            _tail = 0;
        }

        /// <summary>
        /// Gets buffer size.
        /// </summary>
        public int Size { get { return _buffer.Length; } }

        internal int Count
        {
            get
            {
                lock (_lockObject)
                {
                    return _count;
                }
            }
        }

        /// <summary>
        /// Adds the specified log event to the buffer.
        /// </summary>
        /// <param name="eventInfo">Log event.</param>
        /// <returns>The number of items in the buffer.</returns>
        public int Append(AsyncLogEventInfo eventInfo)
        {
            lock (_lockObject)
            {
                // Full buffer: either grow or drop the oldest event. Growth and overwrite never
                // mix, because overwriting only starts once the length can no longer grow.
                if (_count >= _buffer.Length)
                {
                    // Growth doubles the length but clamps it to the limit. For example, size 4
                    // with limit 10 grows 4 -> 8 -> 10, after which the oldest events are
                    // overwritten.
                    if (_growAsNeeded && _buffer.Length < _growLimit)
                    {
                        int newLength = _buffer.Length * 2;
                        if (newLength >= _growLimit)
                            newLength = _growLimit;
                        InternalLogger.Trace("Buffer grow from {0} into {1}", _buffer.Length, newLength);
                        var newBuffer = new AsyncLogEventInfo[newLength];
                        // A straight copy keeps the order, since growth only happens while _head
                        // is still 0 and the events sit in slots 0..Length-1.
                        Array.Copy(_buffer, 0, newBuffer, 0, _buffer.Length);
                        _buffer = newBuffer;
                    }
                    else
                    {
                        // Overwrite mode: the slot about to be written holds the oldest event, so
                        // the start moves one forward. _head is left unwrapped and reduced modulo
                        // the length on read.
                        _head++;
                    }
                }

                // Wraps the write position. After growing from 4 to 8, a _tail of 4 stays 4, so
                // the next event lands in the first new slot.
                _tail = _tail % _buffer.Length;
                _buffer[_tail] = eventInfo;
                _tail++;

                // Once full, the count stays at the length, because each new event replaces an old
                // one.
                if (_count < _buffer.Length)
                    _count++;

                return _count;
            }
        }

        /// <summary>
        /// Gets the array of events accumulated in the buffer and clears the buffer as one atomic operation.
        /// </summary>
        /// <returns>Events in the buffer.</returns>
        public AsyncLogEventInfo[] GetEventsAndClear()
        {
            lock (_lockObject)
            {
                int cnt = _count;
                if (cnt == 0)
                {
                    return Array.Empty<AsyncLogEventInfo>();
                }

                var returnValue = new AsyncLogEventInfo[cnt];
                // Reads from _head so the events come out oldest first, even after the buffer has
                // wrapped.
                for (int i = 0; i < cnt; ++i)
                {
                    int p = (_head + i) % _buffer.Length;
                    returnValue[i] = _buffer[p];
                    // Clears each slot so the buffer holds no reference to events it has handed
                    // out.
                    _buffer[p] = default(AsyncLogEventInfo);
                }

                // Resetting all three positions under the same lock makes the read and the clear
                // one atomic step for callers of Append.
                _count = 0;
                _head = 0;
                _tail = 0;
                return returnValue;
            }
        }
    }
}
