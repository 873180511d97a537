/*
 * Treats a list of integers as an order-insensitive multiset: equality, hashing and both comparers
 * sort the values before comparing, so {3,1,2} matches {1,2,3} but {1,1,2} does not match {1,2,2}.
 * The static comparers give hash-based collections and list comparisons that same equality.
 * HasIntersect tests whether two lists share any value, and GetParts cuts the list into shorter
 * contiguous runs in stored order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Aura2.Aura.Engine.Util.GeometryBasics.InfillHelper
{
    public class Combination : List<int>
    {
        private static readonly IEqualityComparer<Combination> _combinationComparer = new CombinationEqualityComparer();
        private static readonly IEqualityComparer<List<Combination>> _listCombinationComparer = new ListCombinationEqualityComparer();

        public Combination()
        {
        }

        public Combination(IEnumerable<int> collection) : base(collection)
        {
        }

        /// <summary>
        /// Lists of different length fail on the count check before any sorting; the sorted copies
        /// leave this list's own order untouched.
        /// </summary>
        protected bool Equals(Combination other)
        {
            if (other.Count != Count)
            {
                return false;
            }
            var firstValues = this.OrderBy(x => x).ToList();
            var secondValues = other.OrderBy(x => x).ToList();
            return firstValues.SequenceEqual(secondValues);
        }


        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The types must match exactly, so an instance of a derived type never equals a
            // Combination.
            if (obj.GetType() != GetType()) return false;
            return Equals((Combination)obj);
        }

        /// <summary>
        /// Returns true at the first value of other that is found here; if either list is empty,
        /// the result is false.
        /// </summary>
        public bool HasIntersect(Combination other)
        {
            foreach (var x in other)
            {
                if (Contains(x))
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Hashes the values in sorted order so it agrees with Equals; for {2,1}: 1*193^1 = 192,
        /// then 192*193^2 = 37058 (multiplication binds before XOR).
        /// </summary>
        public override int GetHashCode()
        {
            var hash = 1;

            foreach (var value in this.OrderBy(x => x))
            {
                hash = hash * 193 ^ value;
            }

            return hash;
        }

        [ExcludeFromCodeCoverage]
        public override string ToString()
        {
            // Joins the values in stored order with commas, then drops the trailing comma; an
            // empty list yields an empty string.
            var returnString = "";
            foreach (var value in this)
            {
                returnString = returnString + value + ",";
            }

            if (returnString.Length == 0)
            {
                return returnString;
            }

            return returnString.Substring(0, returnString.Length - 1);
        }

        /// <summary>
        /// Goes through the static object.Equals, so two nulls are equal, a single null is unequal,
        /// and otherwise the type-checked override runs.
        /// </summary>
        public static bool operator ==(Combination left, Combination right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Combination left, Combination right)
        {
            return !Equals(left, right);
        }

        public static IEqualityComparer<Combination> CombinationComparer => _combinationComparer;

        public static IEqualityComparer<List<Combination>> ListCombinationComparer => _listCombinationComparer;

        /// <summary>
        /// Collects every contiguous window from length Count-1 down to 4, longest first; 6 values
        /// give windows of length 5 at positions 0-1 and of length 4 at positions 0-2, five parts
        /// in all, while 5 or fewer values give none.
        /// </summary>
        public List<Combination> GetParts()
        {
            var returnValue = new List<Combination>();
        
            var itemCount = Count;
            for (var len = itemCount - 1; len >= 4; len--)
            {
                for (var pos = 0; pos <= itemCount - len; pos++)
                {
                    var nc = new Combination();
                    foreach (var val in this.Skip(pos).Take(len).ToList())
                    {
                        nc.Add(val);
                    }

                    returnValue.Add(nc);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns false when either side is null, and also when both are; its hash repeats the
        /// instance hash so the two stay consistent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal sealed class CombinationEqualityComparer : IEqualityComparer<Combination>
        {
            public bool Equals(Combination? a, Combination? b)
            {
                if (a == null || b == null)
                {
                    return false;
                }
                return a.Equals(b);
            }

            public int GetHashCode(Combination a)
            {
                var hash = 1;

                foreach (var value in a.OrderBy(x => x))
                {
                    hash = hash * 193 ^ value;
                }

                return hash;
            }
        }

        internal sealed class ListCombinationEqualityComparer : IEqualityComparer<List<Combination>>
        {
            /// <summary>
            /// Each item in a is matched to its own equal item in b, so equal sizes mean a
            /// multiset match.
            /// </summary>
            public bool Equals(List<Combination>? a, List<Combination>? b)
            {
                if (a.Count != b.Count)
                {
                    return false;
                }
                var remaining = new List<Combination>(b);
                var valuesCorrect = 0;
                foreach (var x in a)
                {
                    for (var i = 0; i < remaining.Count; i++)
                    {
                        if (x.Equals(remaining[i]))
                        {
                            remaining.RemoveAt(i);
                            valuesCorrect++;
                            break;
                        }
                    }
                }
                return valuesCorrect == a.Count;
            }

            /// <summary>
            /// Multiplies the member hashes, so the result does not depend on list order, which
            /// matches the multiset Equals.
            /// </summary>
            public int GetHashCode(List<Combination> a)
            {
                var hash = 1;

                foreach (var value in a)
                {
                    hash *= value.GetHashCode();
                }

                return hash;
            }
        }
    }
}
