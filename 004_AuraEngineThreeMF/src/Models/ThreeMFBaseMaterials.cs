/*
 * Groups base materials under one resource id; materials are appended in order and referenced by
 * their list position.
 */
namespace Aura.Engine.ThreeMF.Models;

public class ThreeMFBaseMaterials
{
    public int Id { get; set; }
    public List<ThreeMFBaseMaterial> Materials { get; set; } = new();
    public int? DisplayPropertiesId { get; set; }
    
    public ThreeMFBaseMaterials() { }
    
    public ThreeMFBaseMaterials(int id)
    {
        Id = id;
    }
    
    public int AddMaterial(string name, ThreeMFColor displayColor)
    {
        Materials.Add(new ThreeMFBaseMaterial(name, displayColor));
        // The first material added returns 0 and the second returns 1.
        return Materials.Count - 1; // Return index
    }
}
