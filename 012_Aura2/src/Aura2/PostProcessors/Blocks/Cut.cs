namespace Aura2.PostProcessors.Blocks
{
  /// <summary>
  /// A cut with its code string. The protected constructor leaves Code null.
  /// </summary>
  public class Cut : PPBlock
  {
    private readonly string _code;
    public string Code => _code;
    public string CutOperationCode => Code;
    public string Commands => Code;
    /// <summary>
    /// The code writer's name for Code: the cut command of the extruder.
    /// </summary>
    public string Extruder => _code;

    protected Cut() { }

    public Cut(string code)
    {
      _code = code;
    }

    /// <summary>
    /// A cut always counts as the same fixed time, whatever its code.
    /// </summary>
    public override double GetSeconds()
    {
      return ConstantProvider.NumericConstants(55);
    }
  }
}
