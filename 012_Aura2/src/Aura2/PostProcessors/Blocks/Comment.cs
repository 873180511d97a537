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
    public List<string> Comments => Text;

    public Comment(List<string> text)
    {
      _text = text;
    }

    /// <summary>
    /// One line of text at the given output line; as for a customized code block, a start of -1
    /// leaves the indexes unset and an end of -1 makes a one-line range.
    /// </summary>
    public Comment(string text, int startIndex, int endIndex = -1) : this(new List<string> { text })
    {
      if (startIndex != -1)
        SetCodeLinesIndexes(startIndex, endIndex == -1 ? startIndex : endIndex);
    }
  }
}
