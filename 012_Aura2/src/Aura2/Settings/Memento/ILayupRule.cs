namespace Aura2.Settings.Memento;

public interface ILayupRule
{
    ILayupRule Clone();
}

/// <summary>
/// The layup rule of a region that has none: a single shared instance, its own clone.
/// </summary>
public sealed class LayupsNull : ILayupRule
{
    public static LayupsNull Instance { get; } = new();

    private LayupsNull()
    {
    }

    public ILayupRule Clone() => this;
}
