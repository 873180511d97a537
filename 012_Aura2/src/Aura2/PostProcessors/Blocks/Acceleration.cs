namespace Aura2.PostProcessors.Blocks;

/// <summary>
/// Code block for commanding the new arm acceleration value.
/// </summary>
public class Acceleration : PPBlock
{
    /// <summary>
    /// Arm acceleration to command, stored as given with no range check.
    /// </summary>
    public int Value { get; }
    public int Acceleration_MMpSS => Value;

    public Acceleration(int value)
    {
        Value = value;
    }

}
