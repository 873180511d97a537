/*
 * Reads a 3MF package, which is a zip archive, and builds a ThreeMFModel from its model XML; it
 * can also write a mesh as binary STL bytes, optionally gzip-compressed and base64-encoded. The
 * file-path and byte-array overloads of Import pass a stream to the stream overload, which does
 * all the work. That overload checks for the model entry and can read the Aura project config and
 * its JSON files. It then either returns early with an empty model when the embedded project data
 * is complete, or parses the XML: objects into meshes, then build items. The parse helpers share
 * one warnings list that ends up in the result; element-level problems are only warnings, while a
 * missing entry, a bad archive or bad XML returns Success = false. The STL and gzip helpers are
 * static and do not depend on an import.
 */
using System.IO.Compression;
using System.Text;
using System.Text.Json;
using System.Xml;
using System.Xml.Linq;
using Aura.Engine.ThreeMF.Models;
using Microsoft.Extensions.Logging;

namespace Aura.Engine.ThreeMF;

/// <summary>
/// Imports 3MF files and extracts mesh data as STL bytes
/// </summary>
public class ThreeMFImporter
{
    /// <summary>
    /// Optional logger; every use goes through ?. so the importer works without one.
    /// </summary>
    private readonly ILogger<ThreeMFImporter>? _logger;
    /// <summary>
    /// Namespace of the 3MF core schema, used to qualify each element name, so elements in any
    /// other namespace are not matched.
    /// </summary>
    private static readonly XNamespace NS_3MF = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02";

    public ThreeMFImporter(ILogger<ThreeMFImporter>? logger = null)
    {
        _logger = logger;
    }

    /// <summary>
    /// Import 3MF file and extract mesh data
    /// </summary>
    public ThreeMFImportResult Import(string filePath, ThreeMFImportOptions? options = null)
    {
        try
        {
            // Exceptions from opening the file, such as a missing path or denied access, are
            // caught below; the stream overload handles its own errors and returns a result.
            using var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            return Import(stream, options);
        }
        catch (Exception ex)
        {
            // Returns a fresh failed result rather than throwing, so callers only need to check
            // Success and ErrorMessage.
            _logger?.LogError(ex, "Failed to open 3MF file: {FilePath}", filePath);
            return new ThreeMFImportResult
            {
                Success = false,
                ErrorMessage = $"Failed to open file: {ex.Message}"
            };
        }
    }

    /// <summary>
    /// Import 3MF from stream and extract mesh data
    /// </summary>
    public ThreeMFImportResult Import(Stream stream, ThreeMFImportOptions? options = null)
    {
        // With null options the defaults of ThreeMFImportOptions apply.
        options ??= new ThreeMFImportOptions();
        var result = new ThreeMFImportResult();

        try
        {
            // This ZipArchive constructor does not leave the stream open, so disposing the archive
            // also closes the caller's stream. A non-zip stream throws InvalidDataException, which
            // is handled by the first catch below.
            using var archive = new ZipArchive(stream, ZipArchiveMode.Read);

            // Find the 3D model file
            var modelEntry = archive.GetEntry("3D/3dmodel.model");
            // A package without this entry cannot be imported, so it fails before any optional
            // metadata is read.
            if (modelEntry == null)
            {
                result.Success = false;
                result.ErrorMessage = "Invalid 3MF file: 3D/3dmodel.model not found";
                return result;
            }

            // Extract Aura project configuration if present
            if (options.ExtractAuraProjectConfig)
            {
                // A missing config entry is silently skipped, while a config that is present but
                // unreadable or invalid only adds a warning; neither fails the import.
                var configEntry = archive.GetEntry("Metadata/aura_project_settings.config");
                if (configEntry != null)
                {
                    try
                    {
                        using var configStream = configEntry.Open();
                        using var configReader = new StreamReader(configStream, Encoding.UTF8);
                        var configJson = configReader.ReadToEnd();

                        // The two JSON files below are read only when this check passes and the
                        // parsed config sets the matching flag. A missing file just leaves its
                        // result property unset.
                        if (AuraProjectConfig.IsAuraProjectConfig(configJson))
                        {
                            result.AuraProjectConfig = AuraProjectConfig.FromJson(configJson);

                            // Extract project settings JSON if marked
                            if (result.AuraProjectConfig?.HasProjectSettings == true)
                            {
                                var projectSettingsEntry = archive.GetEntry("Metadata/aura_project_settings.json");
                                if (projectSettingsEntry != null)
                                {
                                    using var settingsStream = projectSettingsEntry.Open();
                                    using var settingsReader = new StreamReader(settingsStream, Encoding.UTF8);
                                    result.ProjectSettingsJson = settingsReader.ReadToEnd();
                                }
                            }

                            // Extract project data JSON if marked
                            if (result.AuraProjectConfig?.HasProjectData == true)
                            {
                                var projectDataEntry = archive.GetEntry("Metadata/aura_project_data.json");
                                if (projectDataEntry != null)
                                {
                                    using var dataStream = projectDataEntry.Open();
                                    using var dataReader = new StreamReader(dataStream, Encoding.UTF8);
                                    result.ProjectDataJson = dataReader.ReadToEnd();
                                }
                            }

                            _logger?.LogInformation("Extracted Aura project configuration from 3MF");
                        }
                        else
                        {
                            // The Warnings list collects every non-fatal problem found in this
                            // method and in the parse helpers it calls.
                            result.Warnings.Add("Found config file but it's not an Aura project configuration");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while reading the config or the JSON files becomes a
                        // warning, so the mesh is still imported.
                        result.Warnings.Add($"Failed to extract Aura project configuration: {ex.Message}");
                    }
                }
            }

            // Fast path: the project data embeds complete per-part models, so the
            // mesh in 3D/3dmodel.model is not parsed.
            if (options.PreferEmbeddedProjectModels &&
                result.HasAuraProjectConfig &&
                HasCompleteEmbeddedModels(result.ProjectDataJson))
            {
                // On this path the model has no objects, and ObjectCount and TriangleCount are not
                // set; callers must use ProjectDataJson when UsedEmbeddedProjectModels is true.
                result.Success = true;
                result.UsedEmbeddedProjectModels = true;
                result.Model = new ThreeMFModel();
                if (options.ExtractThumbnail)
                    ReadThumbnail(archive, result.Model, result.Warnings);
                return result;
            }

            // Extract and parse the main model
            using var modelStream = modelEntry.Open();
            // Parse3DModel returns null only for a missing root or an XmlException; other
            // exceptions reach the general catch below.
            var model = Parse3DModel(modelStream, options, result.Warnings);

            if (model == null)
            {
                result.Success = false;
                result.ErrorMessage = "Failed to parse 3D model content";
                return result;
            }

            // Optionally extract thumbnail
            if (options.ExtractThumbnail)
                ReadThumbnail(archive, model, result.Warnings);

            result.Success = true;
            result.Model = model;
            result.ObjectCount = model.Objects.Count;
            // Counts only the triangles that passed ParseTriangle's checks, e.g. two objects with
            // 12 and 8 valid triangles give 20.
            result.TriangleCount = model.Objects.Sum(o => o.Mesh.Triangles.Count);

            _logger?.LogInformation(
                "3MF import completed: Objects: {Objects}, Triangles: {Triangles}",
                result.ObjectCount,
                result.TriangleCount);

            return result;
        }
        catch (InvalidDataException ex)
        {
            // This result is built from scratch, so warnings gathered before the exception are not
            // returned.
            _logger?.LogError(ex, "Invalid 3MF archive format");
            return new ThreeMFImportResult
            {
                Success = false,
                ErrorMessage = $"Invalid 3MF archive: {ex.Message}"
            };
        }
        catch (Exception ex)
        {
            _logger?.LogError(ex, "Failed to import 3MF file");
            return new ThreeMFImportResult
            {
                Success = false,
                ErrorMessage = $"Import failed: {ex.Message}"
            };
        }
    }

    /// <summary>
    /// Import 3MF from byte array and extract mesh data
    /// </summary>
    public ThreeMFImportResult Import(byte[] data, ThreeMFImportOptions? options = null)
    {
        // Wraps the array in a stream so the stream overload does all the parsing and error
        // handling.
        using var stream = new MemoryStream(data);
        return Import(stream, options);
    }

    /// <summary>
    /// Copies the embedded preview thumbnail from an open 3MF archive's
    /// Thumbnails/thumbnail.png entry, if present.
    /// </summary>
    private static void ReadThumbnail(ZipArchive archive, ThreeMFModel model, List<string> warnings)
    {
        var entry = archive.GetEntry("Thumbnails/thumbnail.png");
        // A missing thumbnail is not a problem and adds no warning.
        if (entry == null) return;

        try
        {
            using var stream = entry.Open();
            using var ms = new MemoryStream();
            stream.CopyTo(ms);
            // Copies the entry into memory because the entry stream can only be read while the
            // archive is open.
            model.ThumbnailData = ms.ToArray();
        }
        catch (Exception ex)
        {
            warnings.Add($"Failed to extract thumbnail: {ex.Message}");
        }
    }

    /// <summary>
    /// Determines whether the embedded project JSON contains complete per-part STL and
    /// mask-part (Boolean) data for every part. Every part id must be unique across
    /// the whole tree, which rejects shared mask references and cycles.
    /// </summary>
    private static bool HasCompleteEmbeddedModels(string? json)
    {
        // Null, empty or whitespace text, e.g. when the project data file was missing or not
        // flagged, means the mesh is parsed from XML instead.
        if (string.IsNullOrWhiteSpace(json)) return false;
        try
        {
            using var doc = JsonDocument.Parse(json);
            // The root must be an object with a non-empty "parts" array; an empty array returns
            // false, so a project with no parts never takes the fast path.
            if (doc.RootElement.ValueKind != JsonValueKind.Object ||
                !doc.RootElement.TryGetProperty("parts", out var parts) ||
                parts.ValueKind != JsonValueKind.Array ||
                parts.GetArrayLength() == 0) return false;

            // Shared by every recursive Complete call, so an id repeated anywhere in the tree, at
            // the top level or inside maskParts, makes the check fail.
            var ids = new HashSet<Guid>();
            bool Complete(JsonElement part)
            {
                // A part fails unless it is an object with a string "id" that parses as a Guid not
                // seen before and a string "model". Because ids.Add runs inside this condition, a
                // part that fails a later check still registers its id.
                if (part.ValueKind != JsonValueKind.Object ||
                    !part.TryGetProperty("id", out var idEl) || idEl.ValueKind != JsonValueKind.String ||
                    !idEl.TryGetGuid(out var id) || !ids.Add(id) ||
                    !part.TryGetProperty("model", out var model) || model.ValueKind != JsonValueKind.String)
                    return false;
                // Leading whitespace is ignored; the text must begin with "solid" (ASCII STL) or
                // "H4sI", compared case-sensitively, e.g. "  solid part" passes and "Solid part"
                // fails.
                var text = model.GetString().AsSpan().TrimStart();
                if (!text.StartsWith("solid", StringComparison.Ordinal) &&
                    !text.StartsWith("H4sI", StringComparison.Ordinal)) return false;
                // A missing or null "maskParts" is fine; any other non-array value fails, and each
                // child must pass the same checks recursively.
                if (part.TryGetProperty("maskParts", out var masks) && masks.ValueKind != JsonValueKind.Null)
                {
                    if (masks.ValueKind != JsonValueKind.Array) return false;
                    foreach (var child in masks.EnumerateArray())
                        if (!Complete(child)) return false;
                }
                return true;
            }
            // Stops at the first incomplete part; malformed JSON is turned into false by the catch
            // below.
            foreach (var part in parts.EnumerateArray())
                if (!Complete(part)) return false;
            return true;
        }
        catch (JsonException) { return false; }
    }

    /// <summary>
    /// Reads the whole XML document into memory, then fills a ThreeMFModel from its unit and
    /// xml:lang attributes, its metadata, its resources and its build. Returns null when there is
    /// no root or when the XML is malformed.
    /// </summary>
    private ThreeMFModel? Parse3DModel(Stream stream, ThreeMFImportOptions options, List<string> warnings)
    {
        try
        {
            var doc = XDocument.Load(stream);
            var modelElement = doc.Root;
            
            if (modelElement == null)
            {
                warnings.Add("Empty XML document");
                return null;
            }

            var model = new ThreeMFModel();

            // Extract units
            var unitAttr = modelElement.Attribute("unit");
            if (unitAttr != null)
            {
                model.Unit = unitAttr.Value;
            }

            // Extract language
            var langAttr = modelElement.Attribute(XNamespace.Xml + "lang");
            if (langAttr != null)
            {
                model.Language = langAttr.Value;
            }

            // Extract metadata
            foreach (var metadataElement in modelElement.Descendants(NS_3MF + "metadata"))
            {
                // Descendants finds metadata elements at any depth. Entries without a name or with
                // empty text are skipped, and a repeated name keeps the last value.
                var nameAttr = metadataElement.Attribute("name");
                if (nameAttr != null && !string.IsNullOrEmpty(metadataElement.Value))
                {
                    model.Metadata[nameAttr.Value] = metadataElement.Value;
                }
            }

            // Parse resources (objects)
            var resourcesElement = modelElement.Element(NS_3MF + "resources");
            if (resourcesElement != null)
            {
                // Only direct object children of resources are read; an object that returns null,
                // i.e. one without a valid integer id, is left out.
                foreach (var objectElement in resourcesElement.Elements(NS_3MF + "object"))
                {
                    var obj = ParseObject(objectElement, warnings);
                    if (obj != null)
                    {
                        model.Objects.Add(obj);
                    }
                }
            }

            // Parse build items
            var buildElement = modelElement.Element(NS_3MF + "build");
            if (buildElement != null)
            {
                // Build items that reference ids missing from Objects are still added; the
                // references are not checked here.
                foreach (var itemElement in buildElement.Elements(NS_3MF + "item"))
                {
                    var buildItem = ParseBuildItem(itemElement, warnings);
                    if (buildItem != null)
                    {
                        model.BuildItems.Add(buildItem);
                    }
                }
            }

            // If no build items specified but objects exist, create build items for objects
            if (model.BuildItems.Count == 0 && model.Objects.Count > 0)
            {
                // With no usable build items, every parsed object gets an untransformed build
                // item, e.g. objects 1 and 3 give items for 1 and 3.
                foreach (var obj in model.Objects)
                {
                    model.BuildItems.Add(new ThreeMFBuildItem(obj.Id));
                }
            }

            return model;
        }
        catch (XmlException ex)
        {
            warnings.Add($"XML parsing error: {ex.Message}");
            return null;
        }
    }

    private ThreeMFObject? ParseObject(XElement objElement, List<string> warnings)
    {
        var idAttr = objElement.Attribute("id");
        // The id must parse as an int, e.g. "5"; a missing id or a value like "a5" drops the whole
        // object with a warning.
        if (idAttr == null || !int.TryParse(idAttr.Value, out int id))
        {
            warnings.Add("Object missing valid ID attribute");
            return null;
        }

        var obj = new ThreeMFObject(id);

        // Parse name
        var nameAttr = objElement.Attribute("name");
        if (nameAttr != null)
        {
            obj.Name = nameAttr.Value;
        }

        // Parse type
        var typeAttr = objElement.Attribute("type");
        if (typeAttr != null)
        {
            obj.Type = typeAttr.Value;
        }

        // Parse partid
        var partidAttr = objElement.Attribute("partid");
        if (partidAttr != null)
        {
            obj.PartId = partidAttr.Value;
        }

        // Parse mesh
        var meshElement = objElement.Element(NS_3MF + "mesh");
        if (meshElement != null)
        {
            // Without a mesh element the object is kept with a warning, and Mesh keeps the value
            // set by the ThreeMFObject constructor.
            obj.Mesh = ParseMesh(meshElement, warnings);
        }
        else
        {
            warnings.Add($"Object {id} has no mesh element");
        }

        return obj;
    }

    private ThreeMFMesh ParseMesh(XElement meshElement, List<string> warnings)
    {
        var mesh = new ThreeMFMesh();

        // Parse vertices
        var verticesElement = meshElement.Element(NS_3MF + "vertices");
        if (verticesElement != null)
        {
            foreach (var vertexElement in verticesElement.Elements(NS_3MF + "vertex"))
            {
                // A vertex missing any coordinate or having one that does not parse is left out
                // with no warning.
                var vertex = ParseVertex(vertexElement);
                if (vertex != null)
                {
                    mesh.Vertices.Add(vertex);
                }
            }
        }

        // Parse triangles
        var trianglesElement = meshElement.Element(NS_3MF + "triangles");
        if (trianglesElement != null)
        {
            foreach (var triangleElement in trianglesElement.Elements(NS_3MF + "triangle"))
            {
                // Vertices are parsed first, so the count passed here is the final vertex count
                // the triangle indices are checked against.
                var triangle = ParseTriangle(triangleElement, mesh.Vertices.Count);
                if (triangle != null)
                {
                    mesh.Triangles.Add(triangle);
                }
            }
        }

        // An empty mesh still returns a mesh; it only adds warnings, and the import still
        // succeeds.
        if (mesh.Vertices.Count == 0)
        {
            warnings.Add("Mesh has no vertices");
        }

        if (mesh.Triangles.Count == 0)
        {
            warnings.Add("Mesh has no triangles");
        }

        return mesh;
    }

    private ThreeMFVertex? ParseVertex(XElement vertexElement)
    {
        // All three coordinates must be present and parse with the invariant culture, or the
        // vertex is rejected.
        if (!TryParseDouble(vertexElement.Attribute("x")?.Value, out double x) ||
            !TryParseDouble(vertexElement.Attribute("y")?.Value, out double y) ||
            !TryParseDouble(vertexElement.Attribute("z")?.Value, out double z))
        {
            return null;
        }

        return new ThreeMFVertex(x, y, z);
    }

    private ThreeMFTriangle? ParseTriangle(XElement triangleElement, int vertexCount)
    {
        // Each index must be an int in [0, vertexCount); with 4 vertices, v1=0 v2=2 v3=3 is kept
        // and v3=4 drops the triangle silently. Because of this check, ConvertMeshToStlBytes can
        // index Vertices for parsed meshes without going out of range.
        if (!int.TryParse(triangleElement.Attribute("v1")?.Value, out int v1) ||
            !int.TryParse(triangleElement.Attribute("v2")?.Value, out int v2) ||
            !int.TryParse(triangleElement.Attribute("v3")?.Value, out int v3))
        {
            return null;
        }

        // Validate vertex indices
        if (v1 < 0 || v1 >= vertexCount || v2 < 0 || v2 >= vertexCount || v3 < 0 || v3 >= vertexCount)
        {
            return null;
        }

        return new ThreeMFTriangle(v1, v2, v3);
    }

    private ThreeMFBuildItem? ParseBuildItem(XElement itemElement, List<string> warnings)
    {
        var objectIdAttr = itemElement.Attribute("objectid");
        // The objectid must parse as an int, otherwise the item is dropped with a warning.
        if (objectIdAttr == null || !int.TryParse(objectIdAttr.Value, out int objectId))
        {
            warnings.Add("Build item missing valid objectid attribute");
            return null;
        }

        var buildItem = new ThreeMFBuildItem(objectId);

        // Parse transform
        var transformAttr = itemElement.Attribute("transform");
        if (transformAttr != null)
        {
            // A malformed transform is ignored with no warning, and the item keeps the Transform
            // value set by its constructor.
            var transform = ParseTransform(transformAttr.Value);
            if (transform != null)
            {
                buildItem.Transform = transform;
            }
        }

        return buildItem;
    }

    private double[]? ParseTransform(string transformString)
    {
        // Splits only on spaces, so e.g. "1 0 0 0 1 0 0 0 1 10 20 0" gives 12 values.
        var parts = transformString.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Exactly 12 numbers are required; 11 or 13 values make the whole transform rejected.
        if (parts.Length != 12)
        {
            return null;
        }

        var transform = new double[12];
        for (int i = 0; i < 12; i++)
        {
            // One bad number rejects the whole transform, not just that entry.
            if (!TryParseDouble(parts[i], out transform[i]))
            {
                return null;
            }
        }

        return transform;
    }

    private static bool TryParseDouble(string? value, out double result)
    {
        // Null or empty input fails with result 0, which lets callers pass a missing attribute's
        // ?.Value directly.
        if (string.IsNullOrEmpty(value))
        {
            result = 0;
            return false;
        }

        // The invariant culture makes "1.5" parse on every system locale; NumberStyles.Float
        // accepts a sign, a decimal point and an exponent such as "1e-3", but not thousands
        // separators.
        return double.TryParse(value, System.Globalization.NumberStyles.Float, 
            System.Globalization.CultureInfo.InvariantCulture, out result);
    }

    /// <summary>
    /// Convert mesh data to STL bytes
    /// </summary>
    public static byte[] ConvertMeshToStlBytes(ThreeMFMesh mesh, string? solidName = null)
    {
        // Builds the binary STL layout: an 80-byte header, a uint32 triangle count, then 50 bytes
        // per triangle. BinaryWriter writes little-endian, so 2 triangles give 84 + 2 * 50 = 184
        // bytes.
        using var stream = new MemoryStream();
        using var writer = new BinaryWriter(stream);

        // Write 80-byte header
        var header = new byte[80];
        // The ASCII encoder turns non-ASCII characters into '?', and names over 80 bytes are cut
        // to 80; the rest of the header stays zero-filled.
        var headerText = System.Text.Encoding.ASCII.GetBytes(solidName ?? "3MF Import");
        Array.Copy(headerText, header, Math.Min(headerText.Length, 80));
        writer.Write(header);

        // Write triangle count
        writer.Write((uint)mesh.Triangles.Count);

        // Write triangles
        foreach (var triangle in mesh.Triangles)
        {
            // Get vertices
            var v1 = mesh.Vertices[triangle.V1];
            // Triangle indices are used as stored; meshes from ParseTriangle are already checked
            // to be in range.
            var v2 = mesh.Vertices[triangle.V2];
            var v3 = mesh.Vertices[triangle.V3];

            // Calculate normal
            var normal = CalculateNormal(v1, v2, v3);

            // Write normal
            writer.Write((float)normal.X);
            writer.Write((float)normal.Y);
            writer.Write((float)normal.Z);

            // Write vertices
            writer.Write((float)v1.X);
            writer.Write((float)v1.Y);
            writer.Write((float)v1.Z);

            writer.Write((float)v2.X);
            writer.Write((float)v2.Y);
            writer.Write((float)v2.Z);

            writer.Write((float)v3.X);
            writer.Write((float)v3.Y);
            writer.Write((float)v3.Z);

            // Attribute byte count (unused)
            writer.Write((ushort)0);
        }

        // Doubles are written as floats, so coordinates lose precision beyond single precision.
        return stream.ToArray();
    }

    /// <summary>
    /// Encode raw mesh bytes as base64(gzip(bytes)).
    /// </summary>
    public static string ConvertStlBytesToBase64GZip(byte[] stlBytes)
    {
        using var outStream = new MemoryStream();
        // leaveOpen keeps outStream usable; the inner block must end first so that disposing the
        // GZipStream flushes the compressed tail before ToArray reads it.
        using (var gzip = new GZipStream(outStream, CompressionMode.Compress, leaveOpen: true))
        {
            gzip.Write(stlBytes, 0, stlBytes.Length);
        }
        // The output is base64 text of the gzip bytes.
        return Convert.ToBase64String(outStream.ToArray());
    }

    /// <summary>
    /// Convert mesh data to base64-encoded GZip-compressed STL
    /// </summary>
    public static string ConvertMeshToBase64GZip(ThreeMFMesh mesh, string? solidName = null)
    {
        // Runs the two steps in order: binary STL first, then gzip and base64.
        var stlBytes = ConvertMeshToStlBytes(mesh, solidName);
        return ConvertStlBytesToBase64GZip(stlBytes);
    }

    private static ThreeMFVertex CalculateNormal(ThreeMFVertex v1, ThreeMFVertex v2, ThreeMFVertex v3)
    {
        // Calculate vectors
        var u = new ThreeMFVertex(v2.X - v1.X, v2.Y - v1.Y, v2.Z - v1.Z);
        // Edges from v1, so the normal's direction follows the v1, v2, v3 winding order.
        var v = new ThreeMFVertex(v3.X - v1.X, v3.Y - v1.Y, v3.Z - v1.Z);

        // Cross product
        double nx = u.Y * v.Z - u.Z * v.Y;
        // Cross product u x v; e.g. v1=(0,0,0), v2=(1,0,0), v3=(0,1,0) give u=(1,0,0), v=(0,1,0)
        // and n=(0,0,1).
        double ny = u.Z * v.X - u.X * v.Z;
        double nz = u.X * v.Y - u.Y * v.X;

        // Normalize
        double length = Math.Sqrt(nx * nx + ny * ny + nz * nz);
        // A degenerate triangle, with collinear or repeated points, has length 0 and keeps the
        // zero vector, which avoids dividing by zero.
        if (length > 0)
        {
            nx /= length;
            ny /= length;
            nz /= length;
        }

        // Uses ThreeMFVertex only as a holder for the three normal components.
        return new ThreeMFVertex(nx, ny, nz);
    }
}
