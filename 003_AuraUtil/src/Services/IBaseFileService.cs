/*
 * Reads lines from a supplied stream, or a file's text.
 */
namespace Aura.Util.Services;

public interface IBaseFileService
{
    IEnumerable<string> ReadLines(Func<Stream> streamProvider, System.Text.Encoding encoding);
    string ReadText(string path);
}
