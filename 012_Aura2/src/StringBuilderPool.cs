/*
 * Keeps a fixed array of preallocated StringBuilders plus one larger spare builder, and a
 * PooledBuilder wrapper whose Dispose hands its builder back to the owning pool through
 * ReleaseStringBuilder along with a capacity limit.
 */
using System;
using System.Text;

internal sealed partial class StringBuilderPool
{
	private StringBuilder spareBuilder;

	private readonly StringBuilder[] builders;

	private readonly int maxCapacity;

	public StringBuilderPool(int poolSize, int initialCapacity = 1024, int maxCapacity = 40960)
	{
		spareBuilder = new StringBuilder(ConstantProvider.GetConstant(2) * initialCapacity);
		builders = new StringBuilder[poolSize];
		// Every one of the poolSize slots is filled up front, so no slot starts out null.
		for (int i = 0; i < builders.Length; i++)
		{
			builders[i] = new StringBuilder(initialCapacity);
		}
		this.maxCapacity = maxCapacity;
	}

	public readonly struct PooledBuilder : IDisposable
	{
		public readonly StringBuilder StringBuilder;

		private readonly StringBuilderPool pool;

		private readonly int maxCapacity;

		public PooledBuilder(StringBuilder stringBuilder, StringBuilderPool pool, int maxCapacity)
		{
			this.StringBuilder = stringBuilder;
			this.pool = pool;
			this.maxCapacity = maxCapacity;
		}

		public void Dispose()
		{
			StringBuilderPool stringBuilderPool = pool;
			// A default PooledBuilder has no pool, so disposing it does nothing.
			if (stringBuilderPool != null)
			{
				stringBuilderPool.ReleaseStringBuilder(StringBuilder, maxCapacity);
			}
		}
	}
}
