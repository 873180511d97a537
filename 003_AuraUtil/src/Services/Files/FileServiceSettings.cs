/*
 * Holds one switch, StoreFilesInAzure, which is false unless configured.
 */
namespace Aura.Util.Services.Files;

public class FileServiceSettings
{
	public bool StoreFilesInAzure { get; set; } = false;
}
