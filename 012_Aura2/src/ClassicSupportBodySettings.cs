/*
 * Holds four long counts, a double ratio and a ClassicSupportBodyInfillType as one immutable
 * value. As a record struct, equality and hashing compare all six fields, so it can serve as a
 * lookup key. Values are fixed by the constructor or init accessors.
 */
using System.Text;
using Aura2.SettingsDB.Enums;
using Aura2.Aura.Models.Enums;

internal readonly record struct ClassicSupportBodySettings
{
	private readonly long firstCount;
	private readonly long secondCount;
	private readonly long thirdCount;
	private readonly long fourthCount;
	private readonly double ratio;
	private readonly ClassicSupportBodyInfillType infillType;

	/// <summary>
	/// Stores each argument as given with no range checks, so negative counts or a NaN ratio pass
	/// through unchanged.
	/// </summary>
	public ClassicSupportBodySettings(long firstCount, long secondCount, long thirdCount, long fourthCount, double ratio, ClassicSupportBodyInfillType infillType)
	{
		this.firstCount = firstCount;
		this.secondCount = secondCount;
		this.thirdCount = thirdCount;
		this.fourthCount = fourthCount;
		this.ratio = ratio;
		this.infillType = infillType;
	}

	public long FirstCount
	{
		get
		{
			return firstCount;
		}
		init
		{
			firstCount = value;
		}
	}

	public long SecondCount
	{
		get
		{
			return secondCount;
		}
		init
		{
			secondCount = value;
		}
	}

	public long ThirdCount
	{
		get
		{
			return thirdCount;
		}
		init
		{
			thirdCount = value;
		}
	}

	public long FourthCount
	{
		get
		{
			return fourthCount;
		}
		init
		{
			fourthCount = value;
		}
	}

	public double Ratio
	{
		get
		{
			return ratio;
		}
		init
		{
			ratio = value;
		}
	}

	public ClassicSupportBodyInfillType InfillType
	{
		get
		{
			return infillType;
		}
		init
		{
			infillType = value;
		}
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append("EqualizeCacheKey { ");
		// PrintMembers returns true only when it wrote a member, and only then is the space before
		// the closing brace needed.
		if (PrintMembers(stringBuilder))
		{
			stringBuilder.Append(' ');
		}
		stringBuilder.Append('}');
		return stringBuilder.ToString();
	}
}
