/*
 * Provides an enumerable view over key/value pairs that holds either one inline pair or a whole
 * Dictionary, together with a key comparer that the struct only stores and exposes. Count and
 * enumeration check the dictionary first and fall back to the inline pair. The nested enumerator
 * either forwards to the dictionary's enumerator or yields the inline pair once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal static class MapHelpers
{
	public readonly struct OptionalDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, IEnumerable
	{
		private readonly KeyValuePair<TKey, TValue>? singleKvp;

		private readonly Dictionary<TKey, TValue> dictionary;

		private readonly IEqualityComparer<TKey> comparer;

		public IEqualityComparer<TKey> Comparer => comparer;

		/// <summary>
		/// The pair is wrapped as a non-null nullable, so Count is 1.
		/// </summary>
		public OptionalDictionary(KeyValuePair<TKey, TValue> singleKvp)
			: this(singleKvp, EqualityComparer<TKey>.Default)
		{
		}

		public OptionalDictionary(Dictionary<TKey, TValue> dictionary)
			: this(dictionary, EqualityComparer<TKey>.Default)
		{
		}

		/// <summary>
		/// Passing null for singleKvp gives an empty instance: Count 0 and enumeration over an
		/// empty Dictionary.
		/// </summary>
		public OptionalDictionary(KeyValuePair<TKey, TValue>? singleKvp, IEqualityComparer<TKey> sentinelValue)
		{
			comparer = sentinelValue;
			this.singleKvp = singleKvp;
			dictionary = null;
		}

		public OptionalDictionary(Dictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> sentinelValue)
		{
			comparer = sentinelValue;
			singleKvp = new KeyValuePair<TKey, TValue>?(default(KeyValuePair<TKey, TValue>));
			this.dictionary = dictionary;
		}

		public int Count
		{
			get
			{
				Dictionary<TKey, TValue> dict = dictionary;
				if (dict == null)
				{
					return singleKvp.HasValue ? 1 : 0;
				}
				return dict.Count;
			}
		}

		public OptionalDictionaryEnumerator CreateEnumerator()
		{
			if (dictionary != null)
			{
				return new OptionalDictionaryEnumerator(dictionary);
			}
			if (singleKvp.HasValue)
			{
				return new OptionalDictionaryEnumerator(singleKvp.Value);
			}
			// With neither source present, an empty Dictionary's enumerator makes MoveNext return
			// false at once, so callers need no special case.
			return new OptionalDictionaryEnumerator(new Dictionary<TKey, TValue>());
		}

		IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
		{
			return CreateEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return CreateEnumerator();
		}

		public struct OptionalDictionaryEnumerator : IEnumerator<KeyValuePair<TKey, TValue>>, IEnumerator, IDisposable
		{
			/// <summary>
			/// Tracks whether the inline pair has been yielded; unused when inner is set.
			/// </summary>
			private bool consumed;

			private KeyValuePair<TKey, TValue> inlineKvp;

			private readonly IEnumerator<KeyValuePair<TKey, TValue>> inner;

			internal OptionalDictionaryEnumerator(Dictionary<TKey, TValue> dict)
			{
				consumed = false;
				inlineKvp = default(KeyValuePair<TKey, TValue>);
				inner = dict.GetEnumerator();
			}

			internal OptionalDictionaryEnumerator(KeyValuePair<TKey, TValue> kvp)
			{
				consumed = false;
				inner = null;
				inlineKvp = kvp;
			}

			public KeyValuePair<TKey, TValue> Current
			{
				get
				{
					IEnumerator<KeyValuePair<TKey, TValue>> enumerator = inner;
					if (enumerator != null)
					{
						return enumerator.Current;
					}
					return new KeyValuePair<TKey, TValue>(inlineKvp.Key, inlineKvp.Value);
				}
			}

			object IEnumerator.Current => Current;

			public void Dispose()
			{
				inner?.Dispose();
			}

			public bool MoveNext()
			{
				IEnumerator<KeyValuePair<TKey, TValue>> enumerator = inner;
				if (enumerator != null)
				{
					// With a dictionary, MoveNext, Current and Reset all forward to its
					// enumerator.
					return enumerator.MoveNext();
				}
				// For the inline pair the first call returns true and later calls false, a
				// one-item sequence; Reset clears consumed to replay it.
				if (consumed)
				{
					return false;
				}
				consumed = true;
				return true;
			}

			public void Reset()
			{
				if (inner != null)
				{
					inner.Reset();
				}
				else
				{
					consumed = false;
				}
			}
		}
	}

	internal delegate TResult ValueMapper<in TSource, out TResult>(TSource source);
}
