/*
 * Turns a stored project into 3MF package bytes, returns them with object and triangle counts, and
 * can also write them to a path. Handle first looks for a per-user cached .3mf, and when the
 * request has an export path and SaveFile is false it just copies that file. Otherwise it loads
 * the project from the repository, or rebuilds it from a project-file-store snapshot, and pulls
 * STL content from file storage where a part holds only a path or nothing. It then parses each
 * part's STL (ASCII, binary, or Base64 with optional GZip) into a mesh with shared vertices and
 * adds metadata, print settings, an optional thumbnail and an embedded project config. Most
 * sub-step failures are logged and skipped; an exception that escapes Handle's main flow,
 * cancellation included, becomes a failed response.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Engine.ThreeMF;
using Aura.Engine.ThreeMF.Models;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.ProjectStorage;
using Aura.Util;
using Aura.Util.Services.Files;
using Aura.Printing.Domain.Repositories;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.Entities.Project;
using Aura.Models.Mappers;
using TypedProfileModels = Aura.Models.DTO.Settings.TypedProfiles;
using SkiaSharp;
namespace Aura.Monolith.Domain.Handlers.Project;

/// <summary>
/// Handler for Export3MF requests
/// </summary>
public class Export3MFHandler : IRequestHandler<Export3MFRequest, Export3MFResponse>
{
    private readonly IProjectRepository _projectRepository;
    private readonly IProjectService _projectService;
    private readonly IFileService _fileService;
    private readonly ILogger<Export3MFHandler> _logger;
    /// <summary>
    /// Supplies the token used by most repository, storage and file calls in place of the token
    /// passed to Handle.
    /// </summary>
    private readonly Aura.Util.ICancellationService _cancellationService;
    /// <summary>
    /// Used in two directions: it rebuilds a project entity from a snapshot, and it maps an entity
    /// back to a snapshot shape for the embedded config.
    /// </summary>
    private readonly ProjectMapper _projectMapper;
    private readonly IMonolithUserRepository _monolithUserRepository;
    /// <summary>
    /// Source of the per-project snapshot that Handle and the embedded config prefer for
    /// thumbnails, settings and part data.
    /// </summary>
    private readonly IProjectFileStore _projectFileStore;

    public Export3MFHandler(
        IProjectRepository projectRepository,
        IProjectService projectService,
        IFileService fileService,
        ILogger<Export3MFHandler> logger,
        Aura.Util.ICancellationService cancellationService,
        ProjectMapper projectMapper,
        IMonolithUserRepository monolithUserRepository,
        IProjectFileStore projectFileStore)
    {
        _projectRepository = projectRepository;
        _projectService = projectService;
        _fileService = fileService;
        _logger = logger;
        _cancellationService = cancellationService;
        _projectMapper = projectMapper;
        _monolithUserRepository = monolithUserRepository;
        _projectFileStore = projectFileStore;
    }

    /// <summary>
    /// Read on each access, so every call sees the service's current token rather than one captured
    /// when the handler was built.
    /// </summary>
    private CancellationToken CancellationToken => _cancellationService.CancellationToken;

    public async Task<Export3MFResponse> Handle(Export3MFRequest request, CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogInformation("Starting 3MF export for project {ProjectId}", request.ProjectId);

            // Building the path also creates the user's Project directory as a side effect, even
            // when no cached file exists yet.
            var projectFilePath = await BuildProject3MFPathAsync(request.UserId, request.ProjectId);
            if (File.Exists(projectFilePath))
            {
                // The shortcut applies only when all three conditions hold: a cached file exists,
                // an export path is given, and SaveFile is false. In any other case the package is
                // rebuilt from project data, even when a cached file is present.
                if (!string.IsNullOrEmpty(request.ExportPath) && !request.SaveFile)
                {
                    try
                    {
                        // A bare file name such as "out.3mf" yields an empty directory, so nothing
                        // is created and the copy goes to a path relative to the current
                        // directory.
                        var exportDirectory = Path.GetDirectoryName(request.ExportPath);
                        if (!string.IsNullOrEmpty(exportDirectory) && !Directory.Exists(exportDirectory))
                        {
                            Directory.CreateDirectory(exportDirectory);
                        }

                        // Overwrites any existing file. The response carries no bytes or counts,
                        // so the caller only learns that the copy happened.
                        File.Copy(projectFilePath, request.ExportPath, true);
                        return new Export3MFResponse(
                            Success: true,
                            ErrorMessage: null,
                            FileData: null,
                            FileName: null,
                            ObjectCount: 0,
                            TriangleCount: 0,
                            FileSaved: true);
                    }
                    catch (Exception ex)
                    {
                        // A failed copy returns a failure straight away; it does not fall back to
                        // building a new package.
                        _logger.LogError(ex, "Failed to copy cached 3MF file to: {ExportPath}", request.ExportPath);
                        return new Export3MFResponse(
                            Success: false,
                            ErrorMessage: "Failed to copy 3MF file: " + ex.Message,
                            FileData: null,
                            FileName: null,
                            ObjectCount: 0,
                            TriangleCount: 0,
                            FileSaved: true);
                    }
                }
            }

            // Only this read uses the request's own token; the calls after it use the service
            // token.
            var snapshot = await _projectFileStore.ReadSnapshotAsync(request.UserId, request.ProjectId, cancellationToken);
            
            var projectResult = await _projectRepository.ReadAsync(request.ProjectId, CancellationToken, true);
            // A non-Ok repository result is handled the same way as a missing project.
            var project = projectResult.IsOk() ? projectResult.Payload : null;

            // The snapshot replaces the repository entity only when that entity is missing or has
            // no ProjectData, so a repository project that has data wins over an existing
            // snapshot. The rebuilt entity takes CompanyId and UserId from the request.
            if (project?.ProjectData == null && snapshot != null)
            {
                project = _projectMapper.MaptoEntity(snapshot, request.CompanyId, request.UserId);
            }
            
            if (project == null)
            {
                return new Export3MFResponse(
                    Success: false,
                    ErrorMessage: "Project not found or access denied",
                    FileData: null,
                    FileName: null,
                    ObjectCount: 0,
                    TriangleCount: 0,
                    FileSaved: true);
            }

            var projectData = project.ProjectData;
            if (projectData == null)
            {
                return new Export3MFResponse(
                    Success: false,
                    ErrorMessage: "Project data is missing",
                    FileData: null,
                    FileName: null,
                    ObjectCount: 0,
                    TriangleCount: 0,
                    FileSaved: true);
            }

            // Resolve part model content from storage where only a path reference is stored,
            // so that the STL content itself is available for export.
            var hasParts = projectData.Parts.Any() || projectData.MaskParts.Any();
            // Storage keys are company/user/project segments, so a part with no stored model
            // resolves to "{company}/{user}/{project}/{partId}/part.STL".
            var projectPathPrefix = $"{project.CompanyId}/{project.UserId}/{project.Id}";
            foreach (var part in projectData.Parts)
            {
                // A model containing "/" is treated as a storage path, and an empty model as
                // absent. Any other non-empty value is kept as inline content and left untouched.
                if (string.IsNullOrEmpty(part.Model) || part.Model.Contains("/"))
                {
                    // An explicit path is used as given; only an empty model falls back to the
                    // default part path built from the part id.
                    var modelPath = !string.IsNullOrEmpty(part.Model) && part.Model.Contains("/")
                        ? part.Model
                        : $"{projectPathPrefix}/{part.Id}/part.STL";

                    try
                    {
                        using var fileStream = new MemoryStream();
                        await _fileService.ReadToStreamAsync(fileStream, modelPath, CancellationToken);
                        // The bytes are decoded as ASCII and written back onto the entity's part,
                        // so the mesh parsing and the thumbnail rendering below both see the
                        // loaded content.
                        part.Model = Encoding.ASCII.GetString(fileStream.ToArray());
                    }
                    catch (Exception ex)
                    {
                        // On failure the part keeps its earlier value and is handed to the parser
                        // as it is. A part whose model ends up empty is skipped when objects are
                        // built.
                        _logger.LogWarning(ex, "Failed to read part model {PartId}", part.Id);
                    }
                }
            }

            if (projectData.MaskParts != null)
            {
                foreach (var maskPart in projectData.MaskParts)
                {
                    // Same trigger as for parts, but the path is always rebuilt from the mask id
                    // as ".../{maskId}/mask.STL", even when Model already holds a different path.
                    if (string.IsNullOrEmpty(maskPart.Model) || maskPart.Model.Contains("/"))
                    {
                        // Only Parts become 3MF objects below; mask models loaded here stay on the
                        // entity.
                        var modelPath = $"{projectPathPrefix}/{maskPart.Id}/mask.STL";

                        try
                        {
                            using var fileStream = new MemoryStream();
                            await _fileService.ReadToStreamAsync(fileStream, modelPath, CancellationToken);
                            maskPart.Model = Encoding.ASCII.GetString(fileStream.ToArray());
                        }
                        catch (Exception ex)
                        {
                            _logger.LogWarning(ex, "Failed to read mask model {MaskPartId}", maskPart.Id);
                        }
                    }
                }
            }

            // Create 3MF model
            var model = new ThreeMFModel
            {
                Unit = "millimeter",
                VertexPrecision = request.VertexPrecision
            };

            // Set metadata
            model.Metadata["Title"] = project.Name ?? "Untitled Project";
            model.Metadata["Application"] = "Rocket Slicer Software";
            // The creation date is the UTC calendar date only, formatted as year-month-day.
            model.Metadata["CreationDate"] = DateTime.UtcNow.ToString("yyyy-MM-dd");

            // Extract print configuration from Profiles
            ExtractPrintConfiguration(project, model);

            // Process Parts into 3MF objects
            var totalTriangles = 0;
            // Object ids come from the position in this filtered list, so they are 1-based. A part
            // whose mesh fails to parse uses up its id: with three parts where the second fails,
            // the objects get ids 1 and 3.
            var partsToProcess = projectData.Parts.Where(p => !string.IsNullOrEmpty(p.Model)).ToList();

            for (int i = 0; i < partsToProcess.Count; i++)
            {
                var part = partsToProcess[i];
                var objectId = i + 1;

                // Unnamed parts are labelled "Part_{id}". The part's Guid goes along as text so
                // the object can be traced back to its part.
                var threeMFObject = new ThreeMFObject(objectId, part.Name ?? $"Part_{objectId}", part.Id.ToString());

                // Parse STL model data
                var meshData = ParseStlToMesh(part.Model!);
                if (meshData != null)
                {
                    threeMFObject.Mesh = meshData;
                    // The running triangle total covers only parts whose mesh parsed, and it feeds
                    // both the log entry and the response.
                    totalTriangles += meshData.Triangles.Count;
                    model.Objects.Add(threeMFObject);

                    // Add build item
                    var buildItem = new ThreeMFBuildItem(objectId);
                    // Each build item points at its object through the same id, so objects and
                    // build items stay one-to-one.
                    model.BuildItems.Add(buildItem);
                }
            }

            // A project with no parts at all still exports an empty model successfully. The error
            // is raised only when parts or mask parts exist and none produced a mesh; since masks
            // never become objects, a project that has only mask parts fails here.
            if (model.Objects.Count == 0 && hasParts)
            {
                return new Export3MFResponse(
                    Success: false,
                    ErrorMessage: "No valid mesh data found in project parts",
                    FileData: null,
                    FileName: null,
                    ObjectCount: 0,
                    TriangleCount: 0,
                    FileSaved: true);
            }

            // Generate thumbnail if requested
            if (request.IncludeThumbnail)
            {
                try
                {
                    // Thumbnail sources are tried in order: the snapshot's 256 image, then the
                    // project's, then a 512x512 render of the mesh model. The renderer is built
                    // only inside the lambda, so it runs just when both stored images are missing
                    // or fail to decode.
                    model.ThumbnailData = ResolveThumbnailData(
                        snapshot?.Thumbnail256,
                        project.Thumbnail256,
                        () => new ThumbnailGenerator(new ThumbnailOptions
                        {
                            Width = 512,
                            Height = 512,
                            ModelColor = new SKColor(95, 92, 93),
                            UseObjectMaterialColor = false,
                            Roughness = 0.9f,
                            Metalness = 0.35f,
                            Clearcoat = 1.0f,
                            ClearcoatRoughness = 0.5f,
                            ShadingStrength = 0.28f,
                            PaddingRatio = 0.08f,
                            AzimuthDegrees = 35.0f,
                            ElevationDegrees = 30.0f,
                            BackfaceCulling = false,
                            DrawTriangleEdges = false
                        }).GenerateThumbnail(model));
                }
                catch (Exception ex)
                {
                    // A rendering failure leaves ThumbnailData unset while the export itself still
                    // succeeds.
                    _logger.LogWarning(ex, "Failed to generate thumbnail, continuing without it");
                }
            }

            // Export with Aura Project Config embedded
            var exporter = new ThreeMFExporter();

            // Get current database version
            var dbVersionResult = await _projectService.CurrentDbVersion();
            // A failed version lookup is recorded as 0 in the embedded config rather than stopping
            // the export.
            var currentDbVersion = dbVersionResult.IsOk() ? dbVersionResult.Payload : 0;
            _logger.LogDebug("Current database version for 3MF export: {DbVersion}", currentDbVersion);

            // Building the config can throw when settings normalization fails. That exception
            // reaches Handle's outer catch, and the whole export is reported as failed.
            var exportOptions = new ThreeMFExportOptions
            {
                IncludeThumbnail = request.IncludeThumbnail,
                VertexPrecision = request.VertexPrecision,
                AuraProjectConfig = await CreateAuraProjectConfigAsync(project, currentDbVersion, snapshot)
            };

            var fileData = exporter.ExportToBytes(model, exportOptions);
            // The download name is the project name plus ".3mf", or "project.3mf" when the name is
            // null.
            var fileName = (project.Name ?? "project") + ".3mf";

            _logger.LogInformation("3MF export completed: {FileName}, Objects: {Objects}, Triangles: {Triangles}, Size: {Size} bytes",
                fileName, model.Objects.Count, totalTriangles, fileData.Length);

            // Save file if path is provided
            bool fileSaved = true;
            // This write runs whenever an export path is set and the cached-copy shortcut was not
            // taken, for example when SaveFile is true or no cached file exists.
            if (!string.IsNullOrEmpty(request.ExportPath))
            {
                try
                {
                    // Ensure directory exists
                    var exportDirectory = Path.GetDirectoryName(request.ExportPath);
                    if (!string.IsNullOrEmpty(exportDirectory) && !Directory.Exists(exportDirectory))
                    {
                        Directory.CreateDirectory(exportDirectory);
                    }
                    
                    // Write file to disk
                    await File.WriteAllBytesAsync(request.ExportPath, fileData, CancellationToken);
                    // File.WriteAllBytesAsync creates the file or overwrites an existing one, and
                    // it uses the service token, so cancellation here counts as a failed save.
                    _logger.LogInformation("3MF file saved to: {ExportPath}", request.ExportPath);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Failed to save 3MF file to: {ExportPath}", request.ExportPath);
                    // A save failure only clears FileSaved; the response stays successful and
                    // still carries the bytes.
                    fileSaved = false;
                    // Don't fail the request, just note that file wasn't saved
                    // The response will contain the data for the client to handle
                }
            }

            // FileSaved stays true when no export path was given, because no write was attempted.
            return new Export3MFResponse(
                Success: true,
                ErrorMessage: null,
                FileData: fileData,
                FileName: fileName,
                ObjectCount: model.Objects.Count,
                TriangleCount: totalTriangles,
                FileSaved: fileSaved);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to export project {ProjectId} to 3MF", request.ProjectId);
            // Catches anything not handled earlier, including cancellation and the
            // settings-normalization error, and turns it into a failed response carrying the
            // exception message.
            return new Export3MFResponse(
                Success: false,
                ErrorMessage: "Export failed: " + ex.Message,
                FileData: null,
                FileName: null,
                ObjectCount: 0,
                TriangleCount: 0,
                FileSaved: true);
        }
    }

    /// <summary>
    /// Returns the first stored thumbnail that decodes to at least one byte, otherwise whatever the
    /// generator produces. An empty decoded array counts as missing, like null.
    /// </summary>
    private static byte[]? ResolveThumbnailData(
        string? snapshotThumbnail,
        string? projectThumbnail,
        Func<byte[]> fallbackGenerator)
    {
        // An undecodable snapshot value yields null, so the method quietly moves on to the
        // project's thumbnail.
        var snapshotBytes = DecodeBase64ImageBytes(snapshotThumbnail);
        if (snapshotBytes != null && snapshotBytes.Length > 0)
        {
            return snapshotBytes;
        }

        var projectBytes = DecodeBase64ImageBytes(projectThumbnail);
        if (projectBytes != null && projectBytes.Length > 0)
        {
            return projectBytes;
        }

        // Only reached when neither stored value gives usable bytes; exceptions from the generator
        // go to the caller.
        return fallbackGenerator();
    }

    /// <summary>
    /// Accepts either raw Base64 or a data URL, and returns null for blank or invalid input instead
    /// of throwing.
    /// </summary>
    private static byte[]? DecodeBase64ImageBytes(string? thumbnailData)
    {
        if (string.IsNullOrWhiteSpace(thumbnailData))
        {
            return null;
        }

        var normalized = thumbnailData.Trim();
        // For "data:image/png;base64,QUJD" the comma index points just past "base64", and the text
        // after it, "QUJD", is what gets decoded.
        var separatorIndex = normalized.IndexOf(',');
        // The prefix is stripped only when the comma is not the last character. "data:x," stays
        // whole and then fails to decode, so null is returned.
        if (normalized.StartsWith("data:", StringComparison.OrdinalIgnoreCase) && separatorIndex >= 0 && separatorIndex < normalized.Length - 1)
        {
            normalized = normalized[(separatorIndex + 1)..];
        }

        try
        {
            return Convert.FromBase64String(normalized);
        }
        catch (FormatException)
        {
            // Malformed Base64 is treated as having no thumbnail.
            return null;
        }
    }

    /// <summary>
    /// Parses STL model data to ThreeMFMesh
    /// </summary>
    private ThreeMFMesh? ParseStlToMesh(string modelData)
    {
        // Empty input gives null, and Handle treats null as a part without mesh data.
        if (string.IsNullOrEmpty(modelData))
            return null;

        // Any parsing exception is logged and turned into null, so one bad part never stops the
        // export.
        try
        {
            // Check if data is Base64 encoded GZip
            var decodedData = TryDecodeBase64GZip(modelData);
            // Non-null means the input was Base64, either GZip-inflated or returned as the raw
            // decoded bytes.
            if (decodedData != null)
            {
                return ParseStlContent(decodedData);
            }

            // Try to parse as plain ASCII STL text
            return ParseStlContent(Encoding.ASCII.GetBytes(modelData));
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to parse STL data");
            return null;
        }
    }

    /// <summary>
    /// Attempts to decode Base64 GZip compressed data
    /// </summary>
    private byte[]? TryDecodeBase64GZip(string encodedData)
    {
        // Returns null for text that looks like ASCII STL and for invalid Base64; in both cases
        // the caller parses the original string as text.
        try
        {
            // First check if it's already plain text (ASCII STL typically starts with "solid")
            if (encodedData.TrimStart().StartsWith("solid", StringComparison.OrdinalIgnoreCase) ||
                encodedData.Contains("facet") || encodedData.Contains("vertex"))
            {
                // Any occurrence of "facet" or "vertex" anywhere in the string counts as plain
                // text, not just a leading "solid".
                return null; // It's plain text, not encoded
            }

            // Try Base64 decode
            byte[] compressed;
            try
            {
                // Convert.FromBase64String throws FormatException for invalid input, which the
                // catch below turns into null.
                compressed = Convert.FromBase64String(encodedData);
            }
            catch
            {
                return null; // Not valid Base64
            }

            // Try GZip decompress
            using var compressedStream = new MemoryStream(compressed);
            using var decompressedStream = new MemoryStream();
            try
            {
                // Decompression is attempted on every decoded payload; only a GZip stream inflates
                // successfully.
                using (var gzipStream = new System.IO.Compression.GZipStream(compressedStream, System.IO.Compression.CompressionMode.Decompress))
                {
                    gzipStream.CopyTo(decompressedStream);
                }
                // The GZip stream is disposed before this point, so every decompressed byte has
                // been copied out.
                return decompressedStream.ToArray();
            }
            catch
            {
                // Not GZip compressed, return original decoded data
                return compressed;
            }
        }
        catch
        {
            // Outer guard, so no exception from the checks above reaches ParseStlToMesh.
            return null;
        }
    }

    /// <summary>
    /// Parses STL content (ASCII or binary)
    /// </summary>
    private ThreeMFMesh? ParseStlContent(byte[] stlData)
    {
        // 84 bytes is an 80-byte header plus a 4-byte triangle count. Any shorter input is
        // rejected, ASCII included.
        if (stlData == null || stlData.Length < 84)
            return null;

        // Check if ASCII STL
        var asciiHeader = Encoding.ASCII.GetString(stlData, 0, Math.Min(80, stlData.Length));
        // ASCII is chosen only when the header starts with "solid" and the size does not match the
        // binary layout. A binary file whose header happens to begin with "solid" is therefore
        // still read as binary when its length fits the declared triangle count.
        if (asciiHeader.TrimStart().StartsWith("solid", StringComparison.OrdinalIgnoreCase) && !IsBinaryStl(stlData))
        {
            // Everything that fails the ASCII test, whatever its header says, goes to the binary
            // parser.
            return ParseAsciiStlWithFullData(Encoding.ASCII.GetString(stlData));
        }

        // Binary STL
        return ParseBinaryStlWithFullData(stlData);
    }

    /// <summary>
    /// Checks if data is binary STL
    /// </summary>
    private bool IsBinaryStl(byte[] data)
    {
        // Too short to contain the triangle count field.
        if (data.Length < 84) return false;

        // Binary STL has 80-byte header + 4-byte triangle count
        var triangleCount = BitConverter.ToUInt32(data, 80);
        // Each binary record is 50 bytes: 12 for the normal, 36 for three vertices, and 2 for the
        // attribute. With 2 triangles the expected size is 84 + 100 = 184, so a 190-byte buffer
        // (off by 6) counts as binary and a 200-byte one does not.
        var expectedSize = 84 + (triangleCount * 50);

        // Allow for some padding
        return Math.Abs(data.Length - expectedSize) < 10;
    }

    /// <summary>
    /// Parses binary STL data with full normal and color data
    /// </summary>
    private ThreeMFMesh? ParseBinaryStlWithFullData(byte[] data)
    {
        // Guards the header and count read when this method is called directly.
        if (data.Length < 84)
            return null;

        var mesh = new ThreeMFMesh();
        // Maps rounded coordinates to vertex indices so that corners shared by several triangles
        // become one vertex.
        var vertexMap = new Dictionary<(double x, double y, double z), int>();
        var normals = new List<ThreeMFNormal>();
        var colors = new List<ThreeMFColor>();

        try
        {
            // The declared count drives the loop, but the data length caps it: see the check at
            // the start of each record.
            var triangleCount = BitConverter.ToUInt32(data, 80);
            // Records start right after the 80-byte header and the 4-byte count.
            var offset = 84;

            // Color mapping for face colors
            var colorMap = new Dictionary<string, int>();

            for (uint i = 0; i < triangleCount; i++)
            {
                // A truncated final record ends parsing quietly, keeping the triangles read so
                // far.
                if (offset + 50 > data.Length) break;

                // Triangle normal as stored in the file
                var nx = BitConverter.ToSingle(data, offset);
                // Each field is read as a 4-byte float at a fixed offset within the 50-byte
                // record.
                var ny = BitConverter.ToSingle(data, offset + 4);
                var nz = BitConverter.ToSingle(data, offset + 8);
                // Moves past the 12 bytes of the normal to the first vertex.
                offset += 12;

                // Create normal and normalize it (safe normalization)
                var normal = new ThreeMFNormal(nx, ny, nz);
                // Normalization scales the stored normal to unit length before it is attached to
                // the triangle.
                normal.Normalize();

                // Vertices
                var verticesIndices = new int[3];
                // The three vertices are read in file order, which keeps the winding, and
                // therefore the facing, of the triangle.
                for (int v = 0; v < 3; v++)
                {
                    var x = BitConverter.ToSingle(data, offset);
                    var y = BitConverter.ToSingle(data, offset + 4);
                    var z = BitConverter.ToSingle(data, offset + 8);
                    offset += 12;

                    // Rounding to 6 decimals merges near-identical corners: (1.0000001, 2, 3) and
                    // (1.0000004, 2, 3) both give the key (1.0, 2, 3) and share one vertex. The
                    // stored vertex keeps the unrounded coordinates of the first occurrence.
                    var key = (Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
                    // A new key gets the next index, which equals its position in mesh.Vertices.
                    if (!vertexMap.TryGetValue(key, out var vertexIndex))
                    {
                        vertexIndex = mesh.Vertices.Count;
                        mesh.Vertices.Add(new ThreeMFVertex(x, y, z));
                        vertexMap[key] = vertexIndex;
                    }

                    // The slot in verticesIndices matches the corner order read from the record.
                    verticesIndices[v] = vertexIndex;
                }

                // Attribute byte count (used for color info)
                var attrByteCount = BitConverter.ToUInt16(data, offset);
                // The 2-byte attribute field ends the record, so the offset now sits at the next
                // record.
                offset += 2;

                // Parse color from attribute byte count (Magics 5-bit per channel format)
                ThreeMFColor? faceColor = null;
                int? colorIndex = null;
                // Bit 15 flags a color. Bits 0–4 carry red, 5–9 green, and 10–14 blue.
                if (attrByteCount != 0 && (attrByteCount & 0x8000) != 0)
                {
                    // Valid color info - bit 15 indicates color present
                    // Magics format: 5 bits per channel (0-31 scaled to 0-255)
                    var r5 = (attrByteCount & 0x1F) << 3;
                    // Each 5-bit channel is shifted left by 3, so 0–31 maps to 0–248. For 0x801F
                    // this gives red 31 << 3 = 248 with green and blue 0, an opaque (248, 0, 0).
                    var g5 = ((attrByteCount & 0x3E0) >> 5) << 3;
                    var b5 = ((attrByteCount & 0x7C00) >> 10) << 3;
                    faceColor = ThreeMFColor.FromRgb((byte)r5, (byte)g5, (byte)b5, (byte)255);

                    // The hex string is the deduplication key, so equal colors share one index.
                    var colorHex = faceColor.ToHexString();
                    if (colorMap.TryGetValue(colorHex, out var existingIndex))
                    {
                        colorIndex = existingIndex;
                    }
                    else
                    {
                        // New colors get the next index in first-seen order: the first distinct
                        // color is 0, the second 1, and so on.
                        colorIndex = colorMap.Count;
                        colorMap[colorHex] = colorIndex.Value;
                    }
                }

                // The stored normal goes with the triangle; CalculateVertexNormals runs after all
                // records are read.
                var triangle = new ThreeMFTriangle(verticesIndices[0], verticesIndices[1], verticesIndices[2], normal);

                if (colorIndex.HasValue)
                {
                    // The same palette index goes on all three corners, so each triangle keeps one
                    // flat face color.
                    triangle.P1 = colorIndex.Value;
                    triangle.P2 = colorIndex.Value;
                    triangle.P3 = colorIndex.Value;
                }

                colors.Add(faceColor!);

                if (faceColor != null)
                {
                    // Set as soon as one colored face is seen.
                    mesh.HasVertexColors = true;
                    // Assign vertex colors based on triangle's face color
                    foreach (var vi in verticesIndices)
                    {
                        // The first colored face to touch a vertex decides its color; later faces
                        // sharing that vertex do not change it.
                        if (mesh.Vertices[vi].Color == null)
                        {
                            mesh.Vertices[vi].Color = faceColor;
                        }
                    }
                }

                // Triangles are added in file order, whether or not they carry a color.
                mesh.Triangles.Add(triangle);
            }

            // Handle color groups if colored
            if (colorMap.Count > 0)
            {
                // Set again with the face groups so that both flags agree whenever a palette
                // exists.
                mesh.HasVertexColors = true;
                // FaceGroups receives the color indices 0..n-1 in ascending order, matching the
                // order in which colors were first seen.
                foreach (var kvp in colorMap.OrderBy(c => c.Value))
                {
                    mesh.FaceGroups.Add(kvp.Value);
                }

                // Stays false for meshes without any colored face.
                mesh.HasFaceGroups = true;
            }

            // Calculate bounds and generate normals
            if (mesh.Triangles.Count > 0)
            {
                // Bounds and vertex normals are computed only when the mesh has triangles.
                mesh.CalculateBounds();
                mesh.CalculateVertexNormals();
            }

            // A mesh without triangles is reported as null, and Handle then leaves the part out.
            return mesh.Triangles.Count > 0 ? mesh : null;
        }
        catch (Exception ex)
        {
            // Read errors such as an out-of-range offset end up here and give null.
            _logger.LogWarning(ex, "Failed to parse binary STL with full data");
            return null;
        }
    }

    /// <summary>
    /// Parses ASCII STL data with full data preservation
    /// </summary>
    private ThreeMFMesh? ParseAsciiStlWithFullData(string stlData)
    {
        // Parses line by line without checking the solid/facet/loop structure; vertices are
        // grouped into triangles purely by count.
        var mesh = new ThreeMFMesh();
        // Uses the same 6-decimal rounding as the binary parser, so both formats merge shared
        // corners the same way.
        var vertexMap = new Dictionary<(double x, double y, double z), int>();

        try
        {
            // Splits on '\n' only; the Trim below removes any '\r' left over from CRLF line
            // endings.
            var lines = stlData.Split('\n', StringSplitOptions.RemoveEmptyEntries);
            var currentVertices = new List<int>();
            // Holds the normal from the latest facet line until a triangle consumes it.
            ThreeMFNormal? currentNormal = null;

            foreach (var line in lines)
            {
                var trimmed = line.Trim();

                // Keyword matching ignores case and leading indentation.
                if (trimmed.StartsWith("facet normal ", StringComparison.OrdinalIgnoreCase))
                {
                    var parts = trimmed.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    // Tokens are "facet", "normal", then x, y and z. A malformed line leaves the
                    // pending normal as it was.
                    if (parts.Length >= 5 &&
                        double.TryParse(parts[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var nx) &&
                        double.TryParse(parts[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var ny) &&
                        double.TryParse(parts[4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var nz))
                    {
                        // Numbers are parsed with the invariant culture, so a decimal point is
                        // always expected whatever the machine locale.
                        currentNormal = new ThreeMFNormal(nx, ny, nz);
                        currentNormal.Normalize();
                    }
                }
                else if (trimmed.StartsWith("vertex ", StringComparison.OrdinalIgnoreCase))
                {
                    // Tokens are "vertex" followed by x, y and z; lines that do not parse are
                    // skipped without adding a corner.
                    var parts = trimmed.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length >= 4 &&
                        double.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var x) &&
                        double.TryParse(parts[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var y) &&
                        double.TryParse(parts[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var z))
                    {
                        // Shares a vertex when the coordinates match after rounding, the same as
                        // in the binary path.
                        var key = (Math.Round(x, 6), Math.Round(y, 6), Math.Round(z, 6));
                        if (!vertexMap.TryGetValue(key, out var vertexIndex))
                        {
                            vertexIndex = mesh.Vertices.Count;
                            mesh.Vertices.Add(new ThreeMFVertex(x, y, z));
                            vertexMap[key] = vertexIndex;
                        }

                        // Corners collect until there are three; they are not tied to any
                        // particular outer loop.
                        currentVertices.Add(vertexIndex);

                        if (currentVertices.Count == 3)
                        {
                            // A triangle with no preceding facet line gets a null normal.
                            var triangle = new ThreeMFTriangle(currentVertices[0], currentVertices[1], currentVertices[2], currentNormal);

                            mesh.Triangles.Add(triangle);
                            currentVertices.Clear();
                            // The normal is cleared after use, so each facet's normal applies to
                            // exactly one triangle.
                            currentNormal = null;
                        }
                    }
                }
            }

            // Calculate bounds and generate normals
            if (mesh.Triangles.Count > 0)
            {
                // Bounds and vertex normals are calculated once, after every line has been read.
                mesh.CalculateBounds();
                mesh.CalculateVertexNormals();
            }

            // Warn if we have vertices but no triangles (parsing issue)
            if (mesh.Triangles.Count == 0 && mesh.Vertices.Count > 0)
            {
                // One or two leftover vertices after complete triangles are dropped without this
                // warning; it fires only when no triangle was formed at all.
                _logger.LogWarning("STL parsing found {VertexCount} vertices but no complete triangles", mesh.Vertices.Count);
            }

            // No complete triangle means null, which Handle treats as an unusable part.
            return mesh.Triangles.Count > 0 ? mesh : null;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to parse ASCII STL with full data");
            return null;
        }
    }

    /// <summary>
    /// Parses binary STL data to ThreeMFMesh
    /// </summary>
    private ThreeMFMesh? ParseBinaryStl(byte[] data)
    {
        // Use the full data parsing which handles all cases
        return ParseBinaryStlWithFullData(data);
    }

    /// <summary>
    /// Parses ASCII STL data to ThreeMFMesh
    /// </summary>
    private ThreeMFMesh? ParseAsciiStl(string stlData)
    {
        // Use the full data parsing which handles all cases
        return ParseAsciiStlWithFullData(stlData);
    }

    /// <summary>
    /// Extracts base materials from project plastics and composites
    /// </summary>
    private void ExtractProjectMaterials(Entities.Project project, ThreeMFModel model)
    {
        // Builds a single base-material group from the project's plastics and composites and
        // attaches it only when it has entries.
        try
        {
            // The group uses resource id 1.
            var baseMaterials = new ThreeMFBaseMaterials(1); // ResourceId = 1 for first basematerial group

            // Add plastics as materials
            foreach (var plastic in project.Plastics)
            {
                // A missing or unparsable plastic color falls back to 80% gray.
                var color = ParseColorString(plastic.Color) ?? new ThreeMFColor(0.8, 0.8, 0.8, 1.0); // Default gray
                baseMaterials.AddMaterial(plastic.Name ?? "Plastic", color);

                _logger.LogDebug("Added plastic material: {Name}, Color: {Color}",
                    plastic.Name ?? "Plastic", color.ToHexString());
            }

            // Add composites as materials
            foreach (var composite in project.Composites)
            {
                // Composites fall back to a darker 20% gray, which keeps them distinct from
                // plastics.
                var color = ParseColorString(composite.Color) ?? new ThreeMFColor(0.2, 0.2, 0.2, 1.0); // Default dark gray
                baseMaterials.AddMaterial(composite.Name ?? "Composite", color);

                _logger.LogDebug("Added composite material: {Name}, Color: {Color}",
                    composite.Name ?? "Composite", color.ToHexString());
            }

            // Only add base materials if we have valid materials
            if (baseMaterials.Materials.Any())
            {
                // With no plastics and no composites the model's existing BaseMaterials is left as
                // it was.
                model.BaseMaterials = baseMaterials;
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to extract some materials from project");
        }
    }

    /// <summary>
    /// Extracts print configuration from the first profile and plastic of the project
    /// </summary>
    private void ExtractPrintConfiguration(Entities.Project project, ThreeMFModel model)
    {
        // Only the first profile and the first plastic are read; any further entries are ignored.
        try
        {
            var printConfig = new ThreeMFPrintConfig();

            // Without a profile, the layer and infill fields keep the defaults of
            // ThreeMFPrintConfig.
            var profile = project.Profiles.FirstOrDefault();
            if (profile != null)
            {
                printConfig.LayerHeight = profile.MacroLayerHeight;
                printConfig.FirstLayerHeight = profile.FLThickness;
                // The profile holds a percentage, while the config expects a fraction: 20 becomes
                // 0.2.
                printConfig.InfillDensity = profile.InfillPCellularFillDensity / 100.0;
                printConfig.PerimeterCount = profile.InsetXPCount;
                printConfig.TopLayers = profile.InfillSTopLayerCount;
                printConfig.BottomLayers = profile.InfillSBottomLayerCount;
                printConfig.SupportEnabled = profile.GenerateSupport;
            }

            // Custom settings for temperatures
            var plastic = project.Plastics.FirstOrDefault();
            // Without a plastic, no temperature entries are added to CustomSettings.
            if (plastic != null)
            {
                // Temperatures are stored as text using ToString with the current culture.
                printConfig.CustomSettings["NozzleTemperature"] = plastic.TemperaturePrint.ToString();
                printConfig.CustomSettings["BedTemperature"] = plastic.BedTemperature.ToString();
            }

            // Assigned last, so an exception in the steps above leaves the model's PrintConfig
            // untouched.
            model.PrintConfig = printConfig;

        }
        catch (Exception ex)
        {
            // Errors are logged only; the export continues without print configuration.
            _logger.LogWarning(ex, "Failed to extract print configuration from project");
        }
    }

    /// <summary>
    /// Creates print settings for an object from the first profile and plastic of the project
    /// </summary>
    private ThreeMFPrintSettings CreatePrintSettingsForPart(Entities.Project project, ThreeMFModel model)
    {
        // Always returns an object; anything that fails partway leaves the remaining fields at
        // their defaults.
        var printSettings = new ThreeMFPrintSettings();

        try
        {
            // Set material from model materials
            if (model.Materials.Count > 0)
            {
                // Uses the first entry of model.Materials when the model has any.
                printSettings.MaterialId = model.Materials[0].Id;
            }

            // As in ExtractPrintConfiguration, only the first profile and plastic are read, and
            // infill is converted from percent to fraction.
            var profile = project.Profiles.FirstOrDefault();
            if (profile != null)
            {
                printSettings.LayerHeight = profile.MacroLayerHeight;
                printSettings.InfillDensity = profile.InfillPCellularFillDensity / 100.0;
            }

            var plastic = project.Plastics.FirstOrDefault();
            if (plastic != null)
            {
                // Temperatures here stay numeric, unlike the string values in the print config.
                printSettings.NozzleTemperature = plastic.TemperaturePrint;
                printSettings.BedTemperature = plastic.BedTemperature;
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to create print settings for part");
        }

        // Returned even after a logged failure.
        return printSettings;
    }

    /// <summary>
    /// Parses color string to ThreeMFColor
    /// </summary>
    private ThreeMFColor? ParseColorString(string? colorString)
    {
        // Returns null for empty input, unknown names and any parse error.
        if (string.IsNullOrEmpty(colorString))
            return null;

        // Hex digit errors from Convert.ToByte land in the catch below and give null.
        try
        {
            // Trim whitespace
            colorString = colorString.Trim();

            // Try hex format first (#RRGGBB or #RRGGBBAA)
            if (colorString.StartsWith("#"))
            {
                // "#FF8000" gives (255, 128, 0) with alpha 255, and "#FF800080" adds alpha 128.
                var hex = colorString.Substring(1);
                // Hex with fewer than six digits falls through to the numeric and named forms,
                // which usually give null.
                if (hex.Length >= 6)
                {
                    var r = Convert.ToByte(hex.Substring(0, 2), 16);
                    var g = Convert.ToByte(hex.Substring(2, 2), 16);
                    var b = Convert.ToByte(hex.Substring(4, 2), 16);
                    // Digits after the eighth are ignored.
                    byte a = hex.Length >= 8 ? Convert.ToByte(hex.Substring(6, 2), 16) : (byte)255;
                    return ThreeMFColor.FromRgb(r, g, b, a);
                }
            }

            // Try RGB values separated by comma or space
            var parts = colorString.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // "255, 128, 0" splits on commas and spaces into three integers, giving opaque (255,
            // 128, 0).
            if (parts.Length >= 3 &&
                int.TryParse(parts[0], out var r2) &&
                int.TryParse(parts[1], out var g2) &&
                int.TryParse(parts[2], out var b2))
            {
                // A fourth integer, when present, becomes the alpha; otherwise the color is
                // opaque.
                var a = parts.Length >= 4 && int.TryParse(parts[3], out var a2) ? a2 : 255;
                // Names are matched case-insensitively after this point, and "natural" or
                // "transparent" are the only named colors that are not fully opaque.
                return ThreeMFColor.FromRgb((byte)r2, (byte)g2, (byte)b2, (byte)a);
            }

            // Try named colors
            return colorString.ToLowerInvariant() switch
            {
                "red" => ThreeMFColor.FromRgb(255, 0, 0, 255),
                "green" => ThreeMFColor.FromRgb(0, 255, 0, 255),
                "blue" => ThreeMFColor.FromRgb(0, 0, 255, 255),
                "white" => ThreeMFColor.FromRgb(255, 255, 255, 255),
                "black" => ThreeMFColor.FromRgb(0, 0, 0, 255),
                "yellow" => ThreeMFColor.FromRgb(255, 255, 0, 255),
                "orange" => ThreeMFColor.FromRgb(255, 165, 0, 255),
                "gray" or "grey" => ThreeMFColor.FromRgb(128, 128, 128, 255),
                "silver" => ThreeMFColor.FromRgb(192, 192, 192, 255),
                "natural" or "transparent" => ThreeMFColor.FromRgb(240, 240, 230, 200), // Natural/Transparent
                _ => null
            };
        }
        catch
        {
            // Catches parse exceptions from the hex and numeric branches.
            return null;
        }
    }

    /// <summary>
    /// Extracts colors from mesh data and adds to model's color groups
    /// </summary>
    private void ExtractMeshColorsToModel(ThreeMFMesh mesh, ThreeMFModel model)
    {
        // Meshes without vertex colors leave the model unchanged.
        if (!mesh.HasVertexColors) return;

        try
        {
            // Collect unique vertex colors
            var colors = new Dictionary<string, ThreeMFColor>();

            // Collects one entry per distinct hex color, in the order the vertices are stored.
            foreach (var vertex in mesh.Vertices)
            {
                if (vertex.Color != null)
                {
                    var colorKey = vertex.Color.ToHexString();
                    // The first vertex with a given hex string decides which color object is kept.
                    if (!colors.ContainsKey(colorKey))
                    {
                        colors[colorKey] = vertex.Color;
                    }
                }
            }

            // Nothing is added to the model when no vertex has a color.
            if (colors.Count > 0)
            {
                // Find or create a color group
                var colorGroup = model.ColorGroupResources
                    .FirstOrDefault(cg => cg.Id >= 1000) // Custom color groups start at 1000
                    ?? new ThreeMFColorGroup(1000 + model.ColorGroupResources.Count);

                // Color groups with ids of 1000 or more are treated as custom. The first such
                // group is reused; otherwise a new one gets 1000 plus the current group count, so
                // a model with two lower-numbered groups gets 1002.
                if (!model.ColorGroupResources.Contains(colorGroup))
                {
                    model.ColorGroupResources.Add(colorGroup);
                }

                // Assign colors to vertices
                var colorMap = new Dictionary<string, int>();
                // Existing colors are indexed by their position in the group, so the next loop
                // only appends colors the group lacks.
                foreach (var color in colorGroup.Colors)
                {
                    // Duplicate hex strings already in the group overwrite the key while the count
                    // still grows, so the last occurrence keeps its index.
                    colorMap[color.ToHexString()] = colorMap.Count;
                }

                foreach (var kvp in colors)
                {
                    if (!colorMap.ContainsKey(kvp.Key))
                    {
                        // The index comes from AddColor and is recorded for the triangle update
                        // below.
                        var colorIndex = colorGroup.AddColor(kvp.Value);
                        colorMap[kvp.Key] = colorIndex;
                    }
                }

                // Update triangle color indices based on vertex colors
                foreach (var triangle in mesh.Triangles)
                {
                    // Each corner's property index comes from its own vertex color, so one
                    // triangle can mix colors.
                    var color1 = mesh.Vertices[triangle.V1].Color;
                    var color2 = mesh.Vertices[triangle.V2].Color;
                    var color3 = mesh.Vertices[triangle.V3].Color;

                    // Corners whose vertex has no color keep their previous property value.
                    if (color1 != null && colorMap.TryGetValue(color1.ToHexString(), out var colorIndex1))
                    {
                        triangle.P1 = colorIndex1;
                    }

                    if (color2 != null && colorMap.TryGetValue(color2.ToHexString(), out var colorIndex2))
                    {
                        triangle.P2 = colorIndex2;
                    }

                    if (color3 != null && colorMap.TryGetValue(color3.ToHexString(), out var colorIndex3))
                    {
                        triangle.P3 = colorIndex3;
                    }
                }

                // Logs the number of distinct mesh colors, not the size of the group.
                _logger.LogDebug("Extracted {ColorCount} unique colors from mesh", colors.Count);
            }
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to extract colors from mesh");
        }
    }

    /// <summary>
    /// Creates an AuraProjectConfig to embed project metadata in the 3MF file
    /// </summary>
    private async Task<AuraProjectConfig> CreateAuraProjectConfigAsync(Entities.Project project, int databaseVersion, OpenProjectResponse? snapshot)
    {
        // The mapped copy is only a fallback; snapshot settings and data take precedence when a
        // snapshot was found.
        var mappedSnapshot = _projectMapper.Map(project);
        var projectSettings = snapshot?.ProjectSettings ?? mappedSnapshot.ProjectSettings;
        // Snapshot part data is resolved from storage separately below, because Handle's earlier
        // resolution changed only the entity's parts.
        var projectData = snapshot?.ProjectData ?? mappedSnapshot.ProjectData;

        // Identity and timestamps come from the entity, while each thumbnail prefers the snapshot
        // value and falls back to the entity.
        var config = new AuraProjectConfig
        {
            // Core project information
            ProjectId = project.Id,
            ProjectName = project.Name,
            PrintMode = project.PrintMode,
            CreatedAt = project.CreationDateTime,
            ModifiedAt = project.LastUpdateDateTime,

            // All project database fields
            Id = project.Id,
            UserId = project.UserId,
            CompanyId = project.CompanyId,
            Name = project.Name,
            CreationDateTime = project.CreationDateTime,
            LastUpdateDateTime = project.LastUpdateDateTime,
            LastSlicingDateTime = project.LastSlicingDateTime,
            IsTemp = project.IsTemp,
            Thumbnail56 = snapshot?.Thumbnail56 ?? project.Thumbnail56,
            Thumbnail80 = snapshot?.Thumbnail80 ?? project.Thumbnail80,
            Thumbnail256 = snapshot?.Thumbnail256 ?? project.Thumbnail256,

            // Store database version at export time
            DatabaseVersion = databaseVersion
        };

        // Serialize project settings with reduced payload
        if (projectSettings != null)
        {
            // The flag is set before normalization, but an error during normalization aborts the
            // config build, so the flag never goes out without its settings.
            config.HasProjectSettings = true;
            try
            {
                // Limits printers and everything tied to them to the project's own selection and
                // drops legacy profiles.
                config.ProjectSettings = NormalizeProjectSettingsForExport(projectSettings, project);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Failed to normalize project settings for 3MF export");
                // Rethrown so that Handle reports the export as failed instead of embedding
                // incomplete settings.
                throw new InvalidOperationException("Failed to normalize project settings for 3MF export.", ex);
            }
        }

        // Serialize project data with resolved part model content
        if (projectData != null)
        {
            // Unlike settings, data preparation errors do not fail the export.
            config.HasProjectData = true;
            try
            {
                // Replaces path references with model content so the 3MF can be opened without
                // access to storage.
                config.ProjectData = await PrepareProjectDataForExportAsync(projectData, project);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to prepare project data for 3MF export, writing raw project data");
                // The fallback embeds the data exactly as loaded, with any path references left in
                // place.
                config.ProjectData = projectData;
            }
        }

        // Add metadata about the export
        config.Metadata["ExportedAt"] = DateTime.UtcNow.ToString("O");
        // Export time is written in the round-trip "O" format, with full precision.
        config.Metadata["ExportedBy"] = "Aura 3MF Export";
        // Owner ids are written as text so the origin of an imported file can be seen.
        config.Metadata["OriginalUserId"] = project.UserId.ToString();
        config.Metadata["OriginalCompanyId"] = project.CompanyId.ToString();

        _logger.LogDebug("Created AuraProjectConfig for project {ProjectId}", project.Id);
        return config;
    }

    /// <summary>
    /// Builds new DTOs instead of changing the input, so the snapshot or mapped data keeps its
    /// original model values.
    /// </summary>
    private async Task<ProjectDataDTO> PrepareProjectDataForExportAsync(ProjectDataDTO projectData, Entities.Project project)
    {
        var preparedParts = new List<PartDTO>();
        // A null parts list is treated as empty.
        foreach (var part in projectData.Parts ?? new List<PartDTO>())
        {
            // Resolution runs one part at a time, in order.
            var modelContent = await ResolvePartModelContentAsync(part.Model, project, part.Id);
            // Every field except Model is copied from the source part, and a null marker list
            // becomes empty.
            preparedParts.Add(new PartDTO(
              part.Id,
              part.Name,
              part.Type,
              modelContent,
              part.LayupRules,
              part.MaskParts,
              part.MarkerDatas ?? new List<PartMarkerDataDTO>(),
              part.IsEnabled,
              part.IsLayupsEnabled,
              part.IsMasksEnabled
            ));
        }

        // A null slot material list becomes empty, and print pauses are copied through unchanged.
        return new ProjectDataDTO(
           preparedParts,
         projectData.SlotExtruderMaterials ?? new List<SlotExtruderMaterialDTO>(),
         projectData.SettingsSet
        )
        {
            PrintPauses = projectData.PrintPauses
        }
;
    }

    /// <summary>
    /// Applies the same rule as Handle's part loop: inline content is returned as is, and a path or
    /// an empty value is loaded from storage.
    /// </summary>
    private async Task<string> ResolvePartModelContentAsync(string? model, Entities.Project project, Guid partId)
    {
        // A non-empty model without "/" counts as content, so no storage read happens.
        if (!string.IsNullOrEmpty(model) && !model.Contains("/"))
        {
            return model;
        }

        var projectPathPrefix = $"{project.CompanyId}/{project.UserId}/{project.Id}";
        // An empty model is looked up under the default ".../{partId}/part.STL" key.
        var modelPath = !string.IsNullOrEmpty(model) && model.Contains("/")
            ? model
            : $"{projectPathPrefix}/{partId}/part.STL";

        try
        {
            using var fileStream = new MemoryStream();
            // Uses the service token, so cancellation surfaces as a caught exception and the
            // original value is returned.
            await _fileService.ReadToStreamAsync(fileStream, modelPath, CancellationToken);
            return Encoding.ASCII.GetString(fileStream.ToArray());
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Failed to read part model content for export {PartId}", partId);
            // On failure the value passed in is returned, which may be a path, empty, or null.
            return model!;
        }
    }

    /// <summary>
    /// Reduces settings to the printers this project uses and to the extruders, slots, setting sets
    /// and slot materials that depend on them, then runs the typed-profile normalizer without
    /// legacy profiles.
    /// </summary>
    private ProjectSettingsDTO NormalizeProjectSettingsForExport(ProjectSettingsDTO settings, Entities.Project project)
    {
        // Only the entity's printers whose ProjectId matches this project count.
        var projectPrinters = (project.Printers ?? Enumerable.Empty<PrinterProperties>())
            .Where(p => p.ProjectId == project.Id)
            .ToList();

        // Printers with IsBelmetoApproved false are preferred. For project printers A (flag true)
        // and B (false) the preferred set is {B}.
        var preferredPrinterIds = projectPrinters
            .Where(p => !p.IsBelmetoApproved)
            .Select(p => p.Id)
            .ToHashSet();

        // When every project printer has the flag set, or there are none, all of the project's
        // printers are used instead.
        if (preferredPrinterIds.Count == 0)
        {
            preferredPrinterIds = projectPrinters.Select(p => p.Id).ToHashSet();
        }

        // Settings printers are matched by id and deduplicated on id, keeping the first. Settings
        // printers A, B, B with preferred {B} give [B].
        var selectedPrinters = (settings.Printers ?? Enumerable.Empty<PrinterDTO>())
            .Where(p => preferredPrinterIds.Contains(p.Id))
            .GroupBy(p => p.Id)
            .Select(g => g.First())
            .ToList();

        // When no settings printer matches, all settings printers are kept, still one per id.
        if (selectedPrinters.Count == 0)
        {
            selectedPrinters = (settings.Printers ?? Enumerable.Empty<PrinterDTO>())
                .GroupBy(p => p.Id)
                .Select(g => g.First())
                .ToList();
        }

        // This set decides which dependent records below survive.
        var printerIds = selectedPrinters.Select(p => p.Id).ToHashSet();

        // Extruders of dropped printers are removed, and duplicates by id keep the first entry;
        // for printers [B], A's extruders go.
        var filteredExtruderPs = (settings.ExtruderPs ?? Enumerable.Empty<ExtruderPDTO>())
            .Where(e => printerIds.Contains(e.PrinterId))
            .GroupBy(e => e.Id)
            .Select(g => g.First())
            .ToList();

        var filteredExtruderCs = (settings.ExtruderCs ?? Enumerable.Empty<ExtruderCDTO>())
            .Where(e => printerIds.Contains(e.PrinterId))
            .GroupBy(e => e.Id)
            .Select(g => g.First())
            .ToList();

        // Slots are filtered the same way, and the slot ids that remain limit the slot materials
        // further down.
        var filteredSlots = (settings.Slots ?? Enumerable.Empty<SlotDTO>())
            .Where(s => printerIds.Contains(s.PrinterId))
            .GroupBy(s => s.Id)
            .Select(g => g.First())
            .ToList();
        // The kept slot ids are the only ones whose material records can survive.
        var slotIds = filteredSlots.Select(s => s.Id).ToHashSet();

        // Setting sets without a printer are global and always stay; those bound to a dropped
        // printer go.
        var filteredSettingSets = (settings.SettingSets ?? Enumerable.Empty<SettingSetDTO>())
            .Where(s => !s.PrinterId.HasValue || printerIds.Contains(s.PrinterId.Value))
            .GroupBy(s => s.Id)
            .Select(g => g.First())
            .ToList();

        // A slot material survives only when its slot was kept and it has either no printer or a
        // kept one.
        var filteredMaterialMetadata = (settings.SlotExtruderMaterials ?? Enumerable.Empty<SlotExtruderMaterialEntityDTO>())
            .Where(sem => slotIds.Contains(sem.SlotId))
            .Where(sem => !sem.PrinterId.HasValue || printerIds.Contains(sem.PrinterId.Value))
            .GroupBy(sem => sem.Id)
            .Select(g => g.First())
            .ToList();

        // Profiles is passed as null and includeLegacyProfiles as false, so only the three typed
        // profile lists go to the normalizer.
        var normalizer = new ProjectSettingsTypedProfileNormalizer();

        // Return a new ProjectSettingsDTO with the filtered data - don't modify the original
        return normalizer.Normalize(new ProjectSettingsDTO(
              settings.Plastics ?? Enumerable.Empty<PlasticDTO>(),
         settings.Composites ?? Enumerable.Empty<CompositeDTO>(),
              filteredExtruderPs,
              filteredExtruderCs,
              filteredSlots,
              selectedPrinters,
              Profiles: null,
            settings.ProfileMaterials ?? Enumerable.Empty<ProfileMaterialDTO>(),
            settings.ProfileGroups ?? Enumerable.Empty<ProfileGroupDTO>(),
              filteredSettingSets,
              filteredMaterialMetadata,
              settings.SpeedyProfiles ?? Enumerable.Empty<TypedProfileModels.SpeedyProfileDTO>(),
              settings.ReinForcedProfiles ?? Enumerable.Empty<TypedProfileModels.ReinForcedProfileDTO>(),
              settings.FortifiedProfiles ?? Enumerable.Empty<TypedProfileModels.FortifiedProfileDTO>()
        ), includeLegacyProfiles: false);
    }

    /// <summary>
    /// Gives the cached package path "{base}/UserData/{userDir}/Project/{projectId}.3mf".
    /// </summary>
    private async Task<string> BuildProject3MFPathAsync(Guid userId, Guid projectId)
    {
        // The base folder comes from the environment or from the application folder.
        var basePath = ResolveUserDataBasePath();
        // Looks up the user record, so the folder name depends on repository data rather than only
        // on the id.
        var userDirectory = await ResolveUserDirectoryAsync(userId);
        var projectDirectory = Path.Combine(basePath, "UserData", userDirectory, "Project");
        // Creates the folder if needed; Directory.CreateDirectory does nothing when it already
        // exists.
        Directory.CreateDirectory(projectDirectory);
        return Path.Combine(projectDirectory, $"{projectId}.3mf");
    }

    /// <summary>
    /// Uses the user's CloudUserId as the folder name, or "Default" when the user is not found or
    /// the value is blank.
    /// </summary>
    private async Task<string> ResolveUserDirectoryAsync(Guid userId)
    {
        // Payload is read without checking the result status, so a failed read with a null payload
        // also ends in "Default".
        var userResult = await _monolithUserRepository.ReadByIdAsync(userId, CancellationToken, true);
        var cloudUserId = userResult.Payload?.CloudUserId;

        return string.IsNullOrWhiteSpace(cloudUserId) ? "Default" : cloudUserId;
    }

    private static string ResolveUserDataBasePath()
    {
        // The ELECTRON_USER_DATA environment variable takes precedence whenever it holds a
        // non-blank value.
        var electronUserData = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");
        if (!string.IsNullOrWhiteSpace(electronUserData))
        {
            return electronUserData;
        }

        // Otherwise the path climbs six levels above AppContext.BaseDirectory and descends into a
        // fixed relative folder.
        return Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "..", "..", "Aura2.Web", "wwwroot", "db");
    }

}
