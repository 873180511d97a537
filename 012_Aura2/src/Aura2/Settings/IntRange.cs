/*
 * Lets a foreach walk every integer from Start to End with both ends included, so IntRange(2, 4)
 * yields 2, 3, 4, and a Start above End yields nothing. Each GetEnumerator call builds a fresh
 * RangeEnumerator holding its own copy of the bounds, so changing Start or End later leaves a
 * running loop unaffected.
 */
using System.Collections.Generic;

namespace Aura2.Settings
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class IntRange : IEnumerable<int>
    {
        public int Start { get; set; }
        public int End { get; set; }
        public IntRange(int start, int end)
        {
            Start = start;
            End = end;
        }

        public IEnumerator<int> GetEnumerator()
        {
            return new RangeEnumerator(Start, End);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal class RangeEnumerator : IEnumerator<int>
        {
            private readonly int _start;
            private readonly int _end;
            private int _current;

            public RangeEnumerator(int start, int end)
            {
                _start = start;
                _end = end;
                // Starts one below Start because MoveNext increments before testing, so the first
                // MoveNext lands on Start.
                _current = start - 1;
            }

            public void Dispose()
            { }

            public bool MoveNext()
            {
                _current++;
                return _current <= _end;
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void Reset()
            {
                _current = _start - 1;
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            object System.Collections.IEnumerator.Current => _current;

            public int Current => _current;
        }
    }
}
