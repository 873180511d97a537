/*
 * Carries a file's bytes with a name and content type, and the constructor's mediaType argument
 * becomes ContentType.
 */
namespace Aura.Monolith.API.Contract.Responses;

public class ResponseSourceFile
{
    public byte[] Bytes { get; }
    public string Name { get; }
    public string ContentType { get; }


    public ResponseSourceFile(byte[] bytes, string name, string mediaType)
    {
        Bytes = bytes;
        Name = name;
        ContentType = mediaType;
    }
}
