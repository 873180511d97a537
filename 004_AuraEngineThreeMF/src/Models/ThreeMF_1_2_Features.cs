namespace Aura.Engine.ThreeMF.Models;

/// <summary>
/// Color group resource for 3MF 1.2+
/// </summary>
public class ThreeMFColorGroup
{
    public int Id { get; set; }
    public List<ThreeMFColor> Colors { get; set; } = new();
    public int? DisplayPropertiesId { get; set; }
    
    public ThreeMFColorGroup() { }
    
    public ThreeMFColorGroup(int id)
    {
        Id = id;
    }
    
    public int AddColor(ThreeMFColor color)
    {
        Colors.Add(color);
        // The returned index is the colour's zero-based position within this group, not a resource
        // id.
        return Colors.Count - 1; // Return index
    }
}

/// <summary>
/// Texture 2D coordinate
/// </summary>
public class ThreeMFTex2Coord
{
    public double U { get; set; }
    public double V { get; set; }
    
    public ThreeMFTex2Coord() { }
    
    public ThreeMFTex2Coord(double u, double v)
    {
        // No clamping is done here, so values outside 0-1 are kept as given.
        U = u;
        V = v;
    }
}

/// <summary>
/// Texture 2D group resource for 3MF 1.2+
/// </summary>
public class ThreeMFTexture2DGroup
{
    public int Id { get; set; }
    public int TexId { get; set; }
    public List<ThreeMFTex2Coord> Coordinates { get; set; } = new();
    public int? DisplayPropertiesId { get; set; }
    
    public ThreeMFTexture2DGroup() { }
    
    public ThreeMFTexture2DGroup(int id, int texId)
    {
        Id = id;
        TexId = texId;
    }
    
    public int AddCoordinate(double u, double v)
    {
        Coordinates.Add(new ThreeMFTex2Coord(u, v));
        // Returns the zero-based position of the coordinate within this group.
        return Coordinates.Count - 1; // Return index
    }
}

/// <summary>
/// Texture 2D resource for 3MF 1.2+
/// </summary>
public class ThreeMFTexture2D
{
    public int Id { get; set; }
    public string Path { get; set; } = string.Empty;
    public string ContentType { get; set; } = "image/png";
    public string TileStyleU { get; set; } = "wrap"; // wrap, mirror, clamp, none
    public string TileStyleV { get; set; } = "wrap"; // wrap, mirror, clamp, none
    public string Filter { get; set; } = "auto"; // auto, linear, nearest
    public byte[]? Data { get; set; } // Actual PNG/JPEG image data
    
    public ThreeMFTexture2D() { }
    
    public ThreeMFTexture2D(int id, string path, string contentType = "image/png")
    {
        Id = id;
        Path = path;
        ContentType = contentType;
    }
}

/// <summary>
/// Composite value for mixing material properties
/// </summary>
public class ThreeMFComposite
{
    public List<double> Values { get; set; } = new();
    
    public ThreeMFComposite() { }
    
    public ThreeMFComposite(params double[] values)
    {
        // The values are copied into a new list, so later changes to the caller's array do not
        // affect this composite.
        Values = values.ToList();
    }
}

/// <summary>
/// Composite materials group for 3MF 1.2+ (mixing effects)
/// </summary>
public class ThreeMFCompositeMaterials
{
    public int Id { get; set; }
    /// <summary>
    /// MatIndices are positions within the base material group that MatId refers to.
    /// </summary>
    public int MatId { get; set; } // BaseMaterialGroup ID
    public List<int> MatIndices { get; set; } = new();
    public List<ThreeMFComposite> Composites { get; set; } = new();
    public int? DisplayPropertiesId { get; set; }
    
    public ThreeMFCompositeMaterials() { }
    
    public ThreeMFCompositeMaterials(int id, int matId, params int[] matIndices)
    {
        Id = id;
        MatId = matId;
        MatIndices = matIndices.ToList();
    }
    
    public int AddComposite(params double[] values)
    {
        Composites.Add(new ThreeMFComposite(values));
        // Returns the zero-based position of the composite within Composites.
        return Composites.Count - 1;
    }
}

/// <summary>
/// Multi property blend method
/// </summary>
public enum ThreeMFBlendMethod
{
    /// <summary>
    /// Averaged mixing of colors
    /// </summary>
    Mix,
    
    /// <summary>
    /// Multiplicative combination
    /// </summary>
    Multiply
}

/// <summary>
/// Multi (mix of multiple materials)
/// </summary>
public class ThreeMFMulti
{
    public List<int> PIndices { get; set; } = new();
    
    public ThreeMFMulti() { }
    
    public ThreeMFMulti(params int[] indices)
    {
        PIndices = indices.ToList();
    }
}

/// <summary>
/// Multi properties group for 3MF 1.2+ (gradients, sharp transitions)
/// </summary>
public class ThreeMFMultiProperties
{
    public int Id { get; set; }
    /// <summary>
    /// Pids and BlendMethods are separate lists with no enforced pairing, so keeping their lengths
    /// consistent is up to the caller.
    /// </summary>
    public List<int> Pids { get; set; } = new();
    public List<ThreeMFBlendMethod> BlendMethods { get; set; } = new();
    public List<ThreeMFMulti> Multis { get; set; } = new();
    
    public ThreeMFMultiProperties() { }
    
    public ThreeMFMultiProperties(int id, params int[] pids)
    {
        Id = id;
        Pids = pids.ToList();
    }
    
    public int AddMulti(params int[] pindices)
    {
        Multis.Add(new ThreeMFMulti(pindices));
        // Returns the zero-based position of the new entry within Multis.
        return Multis.Count - 1;
    }
}

/// <summary>
/// Physically-based specular properties
/// </summary>
public class ThreeMFPBSpecular
{
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// FromRgb(56,56,56) gives about 0.2196 per channel, with alpha 1.
    /// </summary>
    public ThreeMFColor SpecularColor { get; set; } = ThreeMFColor.FromRgb(56, 56, 56); // #383838
    public double Glossiness { get; set; } = 0.0; // 0-1 range
    
    public ThreeMFPBSpecular() { }
    
    public ThreeMFPBSpecular(string name, double glossiness = 0.0)
    {
        Name = name;
        // Only the constructor clamps; the Glossiness setter accepts any value.
        Glossiness = Math.Clamp(glossiness, 0.0, 1.0);
    }
}

/// <summary>
/// Specular display properties group
/// </summary>
public class ThreeMFPBSpecularDisplayProperties
{
    public int Id { get; set; }
    public List<ThreeMFPBSpecular> Properties { get; set; } = new();
    
    public ThreeMFPBSpecularDisplayProperties() { }
    
    public ThreeMFPBSpecularDisplayProperties(int id)
    {
        Id = id;
    }
}

/// <summary>
/// Physically-based metallic properties
/// </summary>
public class ThreeMFPBMetallic
{
    public string Name { get; set; } = string.Empty;
    public double Metallicness { get; set; } = 0.0; // 0-1 range
    public double Roughness { get; set; } = 1.0; // 0-1 range
    
    public ThreeMFPBMetallic() { }
    
    public ThreeMFPBMetallic(string name, double metallicness = 0.0, double roughness = 1.0)
    {
        Name = name;
        // Only the constructor clamps these; the property setters do not.
        Metallicness = Math.Clamp(metallicness, 0.0, 1.0);
        Roughness = Math.Clamp(roughness, 0.0, 1.0);
    }
}

/// <summary>
/// Metallic display properties group
/// </summary>
public class ThreeMFPBMetallicDisplayProperties
{
    public int Id { get; set; }
    public List<ThreeMFPBMetallic> Properties { get; set; } = new();
    
    public ThreeMFPBMetallicDisplayProperties() { }
    
    public ThreeMFPBMetallicDisplayProperties(int id)
    {
        Id = id;
    }
}

/// <summary>
/// Translucent properties for SLA printing
/// </summary>
public class ThreeMFTranslucent
{
    public string Name { get; set; } = string.Empty;
    public double AttenuationR { get; set; } = 0.0; // RGB attenuation
    public double AttenuationG { get; set; } = 0.0;
    public double AttenuationB { get; set; } = 0.0;
    public double RefractiveIndexR { get; set; } = 1.0; // RGB refractive index
    public double RefractiveIndexG { get; set; } = 1.0;
    public double RefractiveIndexB { get; set; } = 1.0;
    public double Roughness { get; set; } = 0.0;
    
    public ThreeMFTranslucent() { }
    
    public ThreeMFTranslucent(string name, double attenuation, double refractiveIndex = 1.0, double roughness = 0.0)
    {
        Name = name;
        // The single attenuation and refractive index are applied equally to all three channels.
        // Neither is clamped, unlike roughness.
        AttenuationR = AttenuationG = AttenuationB = attenuation;
        RefractiveIndexR = RefractiveIndexG = RefractiveIndexB = refractiveIndex;
        Roughness = Math.Clamp(roughness, 0.0, 1.0);
    }
}

/// <summary>
/// Translucent display properties group
/// </summary>
public class ThreeMFTranslucentDisplayProperties
{
    public int Id { get; set; }
    public List<ThreeMFTranslucent> Properties { get; set; } = new();
    
    public ThreeMFTranslucentDisplayProperties() { }
    
    public ThreeMFTranslucentDisplayProperties(int id)
    {
        Id = id;
    }
}
