using System.Collections.Generic;

namespace Aura2.PostProcessors.Blocks
{
  /// <summary>
  /// Holds the comment lines by reference, so later edits to the passed list show through Text.
  /// </summary>
  public class Comment : PPBlock
  {
    private readonly List<string> _text;

    public List<string> Text { get => _text; }

    public Comment(List<string> text)
    {
      _text = text;
    }
  }
}
