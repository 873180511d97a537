/*
 * Holds the delay range in milliseconds, 250 to 2500 by default. Each With method sets one bound
 * and returns the same instance for chaining.
 */
namespace Aura.Util.Middleware;

public class ArtificialRequestDelayOptions
{
	public int MinDelay { get; set; } = 250;

	public int MaxDelay { get; set; } = 2500;

	public ArtificialRequestDelayOptions WithMaxDelay(int maxDelay)
	{
		MaxDelay = maxDelay;
		return this;
	}

	public ArtificialRequestDelayOptions WithMinDelay(int minDelay)
	{
		MinDelay = minDelay;
		return this;
	}
}
