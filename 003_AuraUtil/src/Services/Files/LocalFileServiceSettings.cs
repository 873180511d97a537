/*
 * Holds the storage folder path that LocalFileService joins to the ELECTRON_USER_DATA directory.
 */
namespace Aura.Util.Services.Files;

public class LocalFileServiceSettings
{
	public string LocalFileStoragePath { get; set; } = null!;
}
