/*
 * Holds settings for two file extensions and a total byte limit on sources.
 */
namespace Aura.Printing.Domain.Configurations;

public class MonolithSettings
{
    public string GCodeExtension { get; set; }
    public string AuProjExtension { get; set; }
    public long SourceTotalLimitInBytes { get; set; }
}
