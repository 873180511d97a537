using System.Text.Encodings.Web;
using System.Text.Json;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite;

public class OverwriteApCompositeHandler : IRequestHandler<RequestOverwriteApComposite, BaseResponse<ExportCompositeResponse>>
{
    public static class PrivateNames
    {
        public static string _compositeRepository => "_compositeRepository";
        public static string _compositeMapper => "_compositeMapper";
    }

    protected OverwriteApCompositeHandler() { }

    public OverwriteApCompositeHandler(ICompositeRepository compositeRepository, CompositeMapper compositeMapper)
    {
        _compositeRepository = compositeRepository;
        _compositeMapper = compositeMapper;
    }
    
    protected virtual ICompositeRepository _compositeRepository { get; }
    
    protected virtual CompositeMapper _compositeMapper { get; }
    
    public async Task<BaseResponse<ExportCompositeResponse>> Handle(RequestOverwriteApComposite request, CancellationToken cancellationToken)
    {
        try
        {
            var source = await _compositeRepository.ReadByIdAsync(request.SourceCompositeId);
            if (source == null)
            {
                return new BaseResponse<ExportCompositeResponse>(false, null, "Source composite not found");
            }

            if (source.IsBelmetoApproved)
            {
                return new BaseResponse<ExportCompositeResponse>(false, null, "Source composite must be non-AP data");
            }

            if (request.TargetApCompositeId is null)
            {
                var sourceDto = _compositeMapper.Map(source);
                var sourceData = new ExportCompositeData("Composite", sourceDto with { IsBelmetoApproved = true });
                var sourceFilePath = ResolveExportPath(request.ExportPath, source.Id);
                await WriteExportAsync(sourceFilePath, sourceData, cancellationToken);
                return new BaseResponse<ExportCompositeResponse>(
                    true,
                    new ExportCompositeResponse(sourceFilePath, sourceData));
            }

            var target = await _compositeRepository.ReadByIdAsync(request.TargetApCompositeId);
            if (target == null)
            {
                return new BaseResponse<ExportCompositeResponse>(false, null, "Target AP composite not found");
            }

            if (!target.IsBelmetoApproved)
            {
                return new BaseResponse<ExportCompositeResponse>(false, null, "Target composite must be AP data");
            }

            var replacement = Aura.Monolith.Domain.Entities.Composite.FromAuraModel(
                target.GetScopedId(),
                source,
                target.IsBelmetoApproved);

            replacement.Key = target.Key;
            replacement.Name = target.Name;
            replacement.NameOver = target.NameOver;
            replacement.SourceType = target.SourceType;
            replacement.SourceProjectId = target.SourceProjectId;
            replacement.OriginalApTemplateId = target.OriginalApTemplateId;

            await _compositeRepository.ApplyChangesAsync(target, replacement);

            var data = new ExportCompositeData("Composite", _compositeMapper.Map(target));
            var filePath = ResolveExportPath(request.ExportPath, target.Id);
            await WriteExportAsync(filePath, data, cancellationToken);

            return new BaseResponse<ExportCompositeResponse>(true, new ExportCompositeResponse(filePath, data));
        }
        catch (Exception e)
        {
            return new BaseResponse<ExportCompositeResponse>(false, null, e.Message);
        }
    }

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
