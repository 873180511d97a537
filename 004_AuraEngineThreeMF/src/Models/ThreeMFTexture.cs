/*
 * Describes a texture image stored in the package, with its raw bytes and a package path derived
 * from its name.
 */
namespace Aura.Engine.ThreeMF.Models;

/// <summary>
/// Represents a texture image stored in the 3MF package
/// </summary>
public class ThreeMFTexture
{
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Path { get; set; } = string.Empty;
    public string ContentType { get; set; } = "image/png";
    public byte[]? Data { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    
    public ThreeMFTexture() { }
    
    public ThreeMFTexture(string id, string name, byte[] data)
    {
        Id = id;
        Name = name;
        Data = data;
        // A name of "wood.png" gives the path "Textures/wood.png", while ContentType keeps its PNG
        // default.
        Path = "Textures/" + name;
    }
}
