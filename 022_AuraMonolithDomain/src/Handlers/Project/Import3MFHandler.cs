/*
 * Imports an uploaded 3MF file as a project through MediatR. Handle checks that the upload is
 * non-empty and named .3mf, then parses it with ThreeMFImporter, preferring embedded project
 * models. It rejects failed parses and packages with no objects, logs any parser warnings, and
 * only when the package carries an Aura project configuration passes the request, parse result,
 * file name and model on to ImportWithAuraConfigAsync. Every outcome, including thrown exceptions,
 * comes back as a BaseResponse whose success flag tells callers whether Data is usable.
 * DecodeBase64GZip turns base64 gzip text into raw bytes, or null when that fails.
 */
using System.IO.Compression;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models;
using Aura.Models.Mappers;
using Aura.Monolith.API.Contract.Requests.Project;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Mappers;
using ProfileMapper = Aura.Monolith.Domain.Mappers.ProfileMapper;
using SlotExtruderMaterialMapper = Aura.Monolith.Domain.Mappers.SlotExtruderMaterialMapper;
using SlotMapper = Aura.Monolith.Domain.Mappers.SlotMapper;
using ProfileMaterialMapper = Aura.Monolith.Domain.Mappers.ProfileMaterialMapper;
using PlasticMapper = Aura.Monolith.Domain.Mappers.PlasticMapper;
using CompositeMapper = Aura.Monolith.Domain.Mappers.CompositeMapper;
using ExtruderPMapper = Aura.Monolith.Domain.Mappers.ExtruderPMapper;
using ExtruderCMapper = Aura.Monolith.Domain.Mappers.ExtruderCMapper;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.ProjectStorage;
using Aura.Util;
using Aura.Util.Services.Files;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Aura.Monolith.Domain.Mappers;
using Aura.Engine.ThreeMF;
using Aura.Engine.ThreeMF.Models;

namespace Aura.Monolith.Domain.Handlers.Project;

public partial class Import3MFHandler : IRequestHandler<Import3MFRequest, BaseResponse<OpenProjectResponse>>
{
    /// <summary>
    /// The protected virtual properties can be overridden by a subclass built through the
    /// parameterless constructor, while the private readonly fields (_logger, _cancellationService,
    /// _projectFileStore) stay null in that case.
    /// </summary>
    protected virtual IProjectService _projectService { get; }
    private readonly ILogger<Import3MFHandler> _logger;
    protected virtual ProjectMapper _projectMapper { get; }
    protected virtual IFileService _fileService { get; }
    private readonly ICancellationService _cancellationService;
    protected virtual IProjectRepository _projectRepository { get; }
    protected virtual PlasticMapper _plasticMapper { get; }
    protected virtual CompositeMapper _compositeMapper { get; }
    protected virtual PrinterPropertiesMapper _printerMapper { get; }
    protected virtual ProfileMapper _profileMapper { get; }
    protected virtual ExtruderPMapper _extruderPMapper { get; }
    protected virtual ExtruderCMapper _extruderCMapper { get; }
    protected virtual SlotMapper _slotMapper { get; }
    protected virtual ProfileMaterialMapper _profileMaterialMapper { get; }
    protected virtual ProfileGroupMapper _profileGroupMapper { get; }
    protected virtual SettingSetMapper _settingSetMapper { get; }
    protected virtual PartMapper _partMapper { get; }
    protected virtual MaskPartMapper _maskPartMapper { get; }
    protected virtual LayupRuleMapper _layupRuleMapper { get; }
    protected virtual SlotExtruderMaterialMapper _slotExtruderMaterialMapper { get; }
    protected virtual SettingsSetMapper _settingsSetMapper { get; }
    protected virtual IPlasticRepository _plasticRepository { get; }
    protected virtual ICompositeRepository _compositeRepository { get; }
    protected virtual IPrinterPropertiesRepository _printerPropertiesRepository { get; }
    protected virtual IProfileRepository _profileRepository { get; }
    protected virtual IProfileGroupRepository _profileGroupRepository { get; }
    private readonly IProjectFileStore _projectFileStore;

    // Protected constructor for mocks
    protected Import3MFHandler() { }

    /// <summary>
    /// Assigns each dependency to its member one to one with no null checks, so a null argument
    /// only shows up when that member is first used.
    /// </summary>
    public Import3MFHandler(
        IProjectService projectService,
        ProjectMapper projectMapper,
        IFileService fileService,
        IProjectRepository projectRepository,
        PlasticMapper plasticMapper,
        CompositeMapper compositeMapper,
        PrinterPropertiesMapper printerMapper,
        ProfileMapper profileMapper,
        ExtruderPMapper extruderPMapper,
        ExtruderCMapper extruderCMapper,
        SlotMapper slotMapper,
        ProfileMaterialMapper profileMaterialMapper,
        ProfileGroupMapper profileGroupMapper,
        SettingSetMapper settingSetMapper,
        PartMapper partMapper,
        MaskPartMapper maskPartMapper,
        LayupRuleMapper layupRuleMapper,
        SlotExtruderMaterialMapper slotExtruderMaterialMapper,
        SettingsSetMapper settingsSetMapper,
        IPlasticRepository plasticRepository,
        ICompositeRepository compositeRepository,
        IPrinterPropertiesRepository printerPropertiesRepository,
        IProfileRepository profileRepository,
        IProfileGroupRepository profileGroupRepository,
        ILogger<Import3MFHandler> logger,
        ICancellationService cancellationService,
        IProjectFileStore projectFileStore)
    {
        _projectService = projectService;
        _projectMapper = projectMapper;
        _fileService = fileService;
        _projectRepository = projectRepository;
        _plasticMapper = plasticMapper;
        _compositeMapper = compositeMapper;
        _printerMapper = printerMapper;
        _profileMapper = profileMapper;
        _extruderPMapper = extruderPMapper;
        _extruderCMapper = extruderCMapper;
        _slotMapper = slotMapper;
        _profileMaterialMapper = profileMaterialMapper;
        _profileGroupMapper = profileGroupMapper;
        _settingSetMapper = settingSetMapper;
        _partMapper = partMapper;
        _maskPartMapper = maskPartMapper;
        _layupRuleMapper = layupRuleMapper;
        _slotExtruderMaterialMapper = slotExtruderMaterialMapper;
        _settingsSetMapper = settingsSetMapper;
        _plasticRepository = plasticRepository;
        _compositeRepository = compositeRepository;
        _printerPropertiesRepository = printerPropertiesRepository;
        _profileRepository = profileRepository;
        _profileGroupRepository = profileGroupRepository;
        _logger = logger;
        _cancellationService = cancellationService;
        _projectFileStore = projectFileStore;
    }

    /// <summary>
    /// Each read returns the cancellation service's current token, so code using this property
    /// follows that service rather than the token passed to Handle.
    /// </summary>
    private CancellationToken CancellationToken => _cancellationService.CancellationToken;

    public async Task<BaseResponse<OpenProjectResponse>> Handle(Import3MFRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // UserId is logged as a structured property, not concatenated into the message.
            _logger.LogInformation("Starting 3MF import for user {UserId}", request.UserId);

            // Validate file
            if (request.File == null || request.File.Length == 0)
            {
                // Failure responses carry null data behind the null-forgiving operator, so callers
                // must check the success flag before reading the data.
                return new BaseResponse<OpenProjectResponse>(false, null!, "No file provided or file is empty");
            }

            // FileName is the client-supplied name and is only used for the extension check and
            // for passing on to the configured import.
            var fileName = request.File.FileName;

            // Validate file type
            if (!fileName.EndsWith(".3mf", StringComparison.OrdinalIgnoreCase))
            {
                return new BaseResponse<OpenProjectResponse>(false, null!, "File must be a .3mf file");
            }

            // Parse the 3MF file using Aura.Engine.ThreeMF
            using var fileStream = request.File.OpenReadStream();
            
            var importer = new ThreeMFImporter(null);
            // Embedded project models are preferred when present, and thumbnail extraction is
            // turned off because nothing in Handle uses a thumbnail.
            var options = new ThreeMFImportOptions
            {
                PreferEmbeddedProjectModels = true,
                ExtractThumbnail = false
            };
            
           // The stream opened with using var stays open until Handle returns, including across
           // the awaited ImportWithAuraConfigAsync call.
           var importResult = importer.Import(fileStream, options);
            
            // A reported failure and a success without a model are handled the same way, and the
            // parser's error text goes into both the log and the response.
            if (!importResult.Success || importResult.Model == null)
            {
                _logger.LogWarning("Failed to parse 3MF file: {Error}", importResult.ErrorMessage);
                return new BaseResponse<OpenProjectResponse>(false, null!, $"Failed to parse 3MF file: {importResult.ErrorMessage}");
            }
            
            var threeMFModel = importResult.Model;
            
            // An empty object list is only rejected when embedded project models were not used; a
            // package restored from embedded models with zero Objects still goes on.
            if (!importResult.UsedEmbeddedProjectModels && threeMFModel.Objects.Count == 0)
            {
                return new BaseResponse<OpenProjectResponse>(false, null!, "3MF file contains no objects");
            }
            
            // Log any warnings from import
            foreach (var warning in importResult.Warnings)
            {
                // Warnings do not stop the import; they are only logged, one entry each.
                _logger.LogWarning("3MF import warning: {Warning}", warning);
            }

            // Check for Aura-specific project configuration
            if (importResult.HasAuraProjectConfig)
            {
                _logger.LogInformation("Found Aura project configuration in 3MF, attempting to restore project settings");
                // Only packages carrying an Aura project configuration are imported; the
                // configured path receives the already-parsed result, so the file is not read
                // twice.
                return await ImportWithAuraConfigAsync(request, importResult, fileName, threeMFModel);
            }

           // A well-formed 3MF with objects but without an Aura project configuration ends here as
           // a failure.
           return new BaseResponse<OpenProjectResponse>(false, null!, "3mf file does not match");

        }
        catch (Exception ex)
        {
            // Any exception from validation, parsing or the awaited configured import is turned
            // into a failure response whose message includes ex.Message.
            _logger.LogError(ex, "Failed to import 3MF file");
            return new BaseResponse<OpenProjectResponse>(false, null!, $"Import failed: {ex.Message}");
        }
    }

    // Helper function to decode base64 and decompress data
    private byte[]? DecodeBase64GZip(string encodedData)
    {
        try
        {
            // Throws FormatException on text that is not valid base64 and ArgumentNullException on
            // null; both land in the catch below.
            var compressedBytes = Convert.FromBase64String(encodedData);
            using var compressedStream = new MemoryStream(compressedBytes);
            // Data read from gzipStream is the decompressed form of compressedBytes; the using
            // declarations dispose the streams in reverse order when the method exits.
            using var gzipStream = new GZipStream(compressedStream, CompressionMode.Decompress);
            using var decompressedStream = new MemoryStream();
            // The whole decompressed payload is buffered in memory before being returned as a new
            // array.
            gzipStream.CopyTo(decompressedStream);
            return decompressedStream.ToArray();
        }
        catch
        {
            // Any failure, such as bad base64, input that is not gzip data or a truncated stream,
            // yields null, so callers cannot tell the causes apart.
            return null;
        }
    }
}
