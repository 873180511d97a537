/*
 * Holds a single jerk value, also readable as X_Jerk_mms.
 */
namespace Aura2.PostProcessors.Blocks
{
  public class Jerk : PPBlock
  {
    private readonly int _value;
    public int Value => _value;
    public int X_Jerk_mms => Value;

    public Jerk(int value)
    {
      _value = value;
    }
  }
}
