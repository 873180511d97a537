/*
 * Publishes a non-approved plastic as "AP" data and writes the result to a JSON file. Without a
 * target id, the source is exported with IsBelmetoApproved set true and nothing is stored. With a
 * target id, the target must exist and be approved; it takes the source's content but keeps its
 * identity fields, and is then exported. Each failed lookup or flag check returns its own message.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic;

public class OverwriteApPlasticHandler : IRequestHandler<RequestOverwriteApPlastic, BaseResponse<ExportPlasticResponse>>
{
    public static class PrivateNames
    {
        public static string _plasticRepository => "_plasticRepository";
        public static string _plasticMapper => "_plasticMapper";
    }

    protected OverwriteApPlasticHandler() { }

    public OverwriteApPlasticHandler(IPlasticRepository plasticRepository, PlasticMapper plasticMapper)
    {
        _plasticRepository = plasticRepository;
        _plasticMapper = plasticMapper;
    }
    
    protected virtual IPlasticRepository _plasticRepository { get; }
    
    protected virtual PlasticMapper _plasticMapper { get; }
    
    public async Task<BaseResponse<ExportPlasticResponse>> Handle(RequestOverwriteApPlastic request, CancellationToken cancellationToken)
    {
        try
        {
            var source = await _plasticRepository.ReadByIdAsync(request.SourcePlasticId);
            if (source == null)
            {
                return new BaseResponse<ExportPlasticResponse>(false, null, "Source plastic not found");
            }

            if (source.IsBelmetoApproved)
            {
                return new BaseResponse<ExportPlasticResponse>(false, null, "Source plastic must be non-AP data");
            }

            // This branch changes no stored data. The approved flag is set only in the written
            // file, and the file is named after the source's Id.
            if (request.TargetApPlasticId is null)
            {
                var sourceDto = _plasticMapper.Map(source);
                var sourceData = new ExportPlasticData("Plastic", sourceDto with { IsBelmetoApproved = true });
                var sourceFilePath = ResolveExportPath(request.ExportPath, source.Id);
                await WriteExportAsync(sourceFilePath, sourceData, cancellationToken);
                return new BaseResponse<ExportPlasticResponse>(
                    true,
                    new ExportPlasticResponse(sourceFilePath, sourceData));
            }

            var target = await _plasticRepository.ReadByIdAsync(request.TargetApPlasticId);
            if (target == null)
            {
                return new BaseResponse<ExportPlasticResponse>(false, null, "Target AP plastic not found");
            }

            if (!target.IsBelmetoApproved)
            {
                return new BaseResponse<ExportPlasticResponse>(false, null, "Target plastic must be AP data");
            }

            // Builds the source's content under the target's ScopedId. The third argument is
            // always true here, because the check above already requires the target's flag.
            var replacement = Aura.Monolith.Domain.Entities.Plastic.FromAuraModel(
                target.GetScopedId(),
                source,
                target.IsBelmetoApproved);

            // These keep the target's Key, names, source fields and OriginalApTemplateId, so only
            // content from the source replaces the stored record.
            replacement.Key = target.Key;
            replacement.Name = target.Name;
            replacement.NameOver = target.NameOver;
            replacement.SourceType = target.SourceType;
            replacement.SourceProjectId = target.SourceProjectId;
            replacement.OriginalApTemplateId = target.OriginalApTemplateId;

            await _plasticRepository.ApplyChangesAsync(target, replacement);

            // The file is built from the target entity after ApplyChangesAsync and is named after
            // target.Id rather than the source's Id.
            var data = new ExportPlasticData("Plastic", _plasticMapper.Map(target));
            var filePath = ResolveExportPath(request.ExportPath, target.Id);
            await WriteExportAsync(filePath, data, cancellationToken);

            return new BaseResponse<ExportPlasticResponse>(true, new ExportPlasticResponse(filePath, data));
        }
        catch (Exception e)
        {
            return new BaseResponse<ExportPlasticResponse>(false, null, e.Message);
        }
    }

    /// <summary>
    /// Creates any missing folder, then writes indented JSON with the relaxed encoder, replacing
    /// any existing file at the path.
    /// </summary>
    private static async Task WriteExportAsync<T>(string filePath, T data, CancellationToken cancellationToken)
    {
        var directory = Path.GetDirectoryName(filePath);
        if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }

        var options = new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        var json = JsonSerializer.Serialize(data, options);
        await File.WriteAllTextAsync(filePath, json, cancellationToken);
    }

    /// <summary>
    /// Follows the same rules as the export handler. No extension means a folder holding
    /// "{id}.json", a non-JSON extension gets ".json" appended, and ".json" in any casing is kept.
    /// A blank path throws, and Handle reports it as a failure.
    /// </summary>
    private static string ResolveExportPath(string exportPath, Guid id)
    {
        if (string.IsNullOrWhiteSpace(exportPath))
        {
            throw new ArgumentException("ExportPath must be provided", nameof(exportPath));
        }

        var extension = Path.GetExtension(exportPath);
        if (string.IsNullOrEmpty(extension))
        {
            return Path.Combine(exportPath, $"{id}.json");
        }

        if (!extension.Equals(".json", StringComparison.OrdinalIgnoreCase))
        {
            return $"{exportPath}.json";
        }

        return exportPath;
    }
}
