/*
 * Settings holder for Azure storage connection strings and the container name, with settable
 * properties for binding.
 */
namespace Aura.Util.Services.Files;

public class AzureFileServiceSettings
{
    public string AzureStorageConnectionStringFile { get; set; }

    public string AzureStorageConnectionString { get; set; }

    public string AzureContainerName { get; set; }
}
