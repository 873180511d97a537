/*
 * Carries a size limit in bytes, which can also be set after construction.
 */
namespace Aura.Monolith.API.Contract.Responses;

public class ResponseSourceGetSizeLimit
{
    public long SizeLimitInBytes { get; set; }

    public ResponseSourceGetSizeLimit(long sizeLimitInBytes)
    {
        SizeLimitInBytes = sizeLimitInBytes;
    }
}
