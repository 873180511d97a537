/*
 * Storage options; the path resolver reads only BasePath and treats a blank value as unset.
 */
namespace Aura.Monolith.Infrastructure.JsonStorage;

public class JsonStorageSettings
{
    public string Provider { get; set; } = "Sqlite";
    public string? BasePath { get; set; }
    public int Version { get; set; }
}
