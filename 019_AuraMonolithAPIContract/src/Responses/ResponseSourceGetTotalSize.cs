/*
 * Carries a total size in bytes, which is set only through its public property.
 */
namespace Aura.Monolith.API.Contract.Responses;

public class ResponseSourceGetTotalSize
{
    public long TotalSizeInBytes { get; set; }
}
