/*
 * Carries a command text, readable as Text or Commands, which only subclasses can reassign.
 */
namespace Aura2.PostProcessors.Blocks
{
  public class CustomText : PPBlock
  {
    private string _text;

    public string Text { get => _text; protected set => _text = value; }
    public string Commands => Text;

    public CustomText(string text)
    {
      Text = text;
    }
  }
}
