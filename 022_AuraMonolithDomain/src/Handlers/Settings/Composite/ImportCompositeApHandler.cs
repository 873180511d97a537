/*
 * Imports a composite from a JSON file of the shape the export handler writes, and stores it as
 * approved data. The file must deserialize to ExportCompositeData tagged "Composite", and its
 * composite id is looked up within the requesting company and user. A missing record is added. An
 * existing approved record is replaced, keeping its identity and naming fields. An existing
 * unapproved record is refused.
 */
using System.Text.Json;
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Requests.Settings.Composite;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite;

public class ImportCompositeApHandler : IRequestHandler<RequestImportCompositeAp, BaseResponse<ImportCompositeResponse>>
{
    protected virtual ICompositeRepository _compositeRepository { get; }
    protected virtual CompositeMapper _compositeMapper { get; }

    protected ImportCompositeApHandler()
    {
    }

    public ImportCompositeApHandler(
        ICompositeRepository compositeRepository,
        CompositeMapper compositeMapper
    )
    {
        _compositeRepository = compositeRepository;
        _compositeMapper = compositeMapper;
    }

    public async Task<BaseResponse<ImportCompositeResponse>> Handle(RequestImportCompositeAp request,
        CancellationToken cancellationToken)
    {
        try
        {
            var exportData = await ReadExportDataAsync(request.FilePath, cancellationToken);
            // A file holding the JSON literal null deserializes to null and is refused here, the
            // same as a wrong tag. The tag comparison ignores case.
            if (exportData == null || !string.Equals(exportData.TemplateType, "Composite", StringComparison.OrdinalIgnoreCase))
            {
                return new BaseResponse<ImportCompositeResponse>(false, null, "Invalid template type");
            }

            // Every imported composite is marked approved, whatever the file says.
            var dto = exportData.Data with
            {
                IsBelmetoApproved = true
            };
            var scopedId = new ScopedId(dto.Id, request.CompanyId, request.UserId);
            var existing = await _compositeRepository.ReadByIdAsync(scopedId);
            if (existing == null)
            {
                // New records take the requester's company and user and have ProjectId cleared.
                var created = _compositeMapper.Map(dto with
                {
                    CompanyId = request.CompanyId,
                    UserId = request.UserId,
                    ProjectId = null
                });
                await _compositeRepository.AddAsync(created);
                return new BaseResponse<ImportCompositeResponse>(true,
                    new ImportCompositeResponse(_compositeMapper.Map(created)));
            }

            // Only records already flagged approved may be overwritten by an import.
            if (!existing.IsBelmetoApproved)
            {
                return new BaseResponse<ImportCompositeResponse>(false, null, "Existing composite must be AP data");
            }

            // The content comes from the file, but Id, owner, project, template link, Name and
            // NameOver stay those of the existing record.
            var replacement = _compositeMapper.Map(dto with
            {
                Id = existing.Id,
                CompanyId = existing.CompanyId,
                UserId = existing.UserId,
                ProjectId = existing.ProjectId,
                OriginalApTemplateId = existing.OriginalApTemplateId,
                Name = existing.Name,
                NameOver = existing.NameOver
            });
            // These fields are copied onto the mapped model after mapping. OriginalApTemplateId is
            // set again so the model holds the existing value whatever the mapper does with the
            // DTO field.
            replacement.Key = existing.Key;
            replacement.SourceType = existing.SourceType;
            replacement.SourceProjectId = existing.SourceProjectId;
            replacement.OriginalApTemplateId = existing.OriginalApTemplateId;

            await _compositeRepository.ApplyChangesAsync(existing, replacement);
            return new BaseResponse<ImportCompositeResponse>(true,
                new ImportCompositeResponse(_compositeMapper.Map(replacement)));
        }
        catch (JsonException exception)
        {
            // Malformed JSON, or values that don't fit ExportCompositeData, get a fixed message;
            // the details are written only to the console.
            Console.WriteLine($"Import AP composite JSON failed: {exception.Message}");
            return new BaseResponse<ImportCompositeResponse>(false, null,
                "Invalid export data: JSON contains unexpected fields or invalid values");
        }
        catch (Exception exception)
        {
            return new BaseResponse<ImportCompositeResponse>(false, null, exception.Message);
        }
    }

    /// <summary>
    /// A blank path or a missing file throws, and Handle returns that exception's message. Property
    /// names are matched case-insensitively.
    /// </summary>
    private static async Task<ExportCompositeData?> ReadExportDataAsync(string filePath,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(filePath))
        {
            throw new ArgumentException("FilePath must be provided", nameof(filePath));
        }

        if (!File.Exists(filePath))
        {
            throw new FileNotFoundException("File not found", filePath);
        }

        var json = await File.ReadAllTextAsync(filePath, cancellationToken);
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        return JsonSerializer.Deserialize<ExportCompositeData>(json, options);
    }
}
