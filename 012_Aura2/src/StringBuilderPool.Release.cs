using System.Text;

internal sealed partial class StringBuilderPool
{
	/// <summary>
	/// Takes a builder back: one grown past maxCapacity is dropped, any other is cleared and kept
	/// in the first empty pool slot, or as the spare when the pool is full.
	/// </summary>
	private void ReleaseStringBuilder(StringBuilder stringBuilder, int maxCapacity)
	{
		if (stringBuilder == null || stringBuilder.Capacity > maxCapacity)
			return;

		stringBuilder.Clear();
		lock (builders)
		{
			for (int i = 0; i < builders.Length; i++)
			{
				if (builders[i] == null)
				{
					builders[i] = stringBuilder;
					return;
				}
			}
			spareBuilder = stringBuilder;
		}
	}
}
