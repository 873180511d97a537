/*
 * Imports a plastic from an exported JSON file as "AP" data, forcing IsBelmetoApproved to true.
 * The file must hold the "Plastic" template type. If no record exists under the DTO's Id in the
 * caller's scope, a new one is added. An existing record that is already approved keeps its
 * identity fields and takes the file's content. JSON errors get a fixed message and are echoed to
 * the console.
 */
using System.Text.Json;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Plastic;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Plastic;

public class ImportPlasticApHandler : IRequestHandler<RequestImportPlasticAp, BaseResponse<ImportPlasticResponse>>
{
    public static class PrivateNames
    {
        public static string _plasticRepository => "_plasticRepository";

        public static string _plasticMapper => "_plasticMapper";
    }

    protected ImportPlasticApHandler() { }

    public ImportPlasticApHandler(IPlasticRepository plasticRepository, PlasticMapper plasticMapper)
    {
        _plasticRepository = plasticRepository;
        _plasticMapper = plasticMapper;
    }
    
    protected virtual IPlasticRepository _plasticRepository { get; }
    
    protected virtual PlasticMapper _plasticMapper { get; }

    public async Task<BaseResponse<ImportPlasticResponse>> Handle(RequestImportPlasticAp request, CancellationToken cancellationToken)
    {
        try
        {
            var data = await ReadExportDataAsync(request.FilePath, cancellationToken);
            // A file holding the JSON literal null, or a template type other than "Plastic" in any
            // casing, gives the same failure.
            if (data == null || !string.Equals(data.TemplateType, "Plastic", StringComparison.OrdinalIgnoreCase))
            {
                return new BaseResponse<ImportPlasticResponse>(false, null, "Invalid template type");
            }

            var dto = data.Data with { IsBelmetoApproved = true };
            // Only the Id comes from the file; the company and user come from the request, so the
            // same file imported by another user looks up a different record.
            var originalId = new Aura.API.Contract.ScopedId(dto.Id, request.CompanyId, request.UserId);
            var target = await _plasticRepository.ReadByIdAsync(originalId);

            if (target == null)
            {
                // A new record is placed in the caller's scope and detached from any project.
                var created = _plasticMapper.Map(dto with
                {
                    CompanyId = request.CompanyId,
                    UserId = request.UserId,
                    ProjectId = null
                });

                await _plasticRepository.AddAsync(created);
                return new BaseResponse<ImportPlasticResponse>(true, new ImportPlasticResponse(_plasticMapper.Map(created)));
            }

            // An existing record without the approved flag is never overwritten here; the request
            // fails instead.
            if (!target.IsBelmetoApproved)
            {
                return new BaseResponse<ImportPlasticResponse>(false, null, "Existing plastic must be AP data");
            }

            // Id, scope, ProjectId, OriginalApTemplateId, Name and NameOver come from the existing
            // record, not the file. The lines after Map also copy Key, SourceType and
            // SourceProjectId onto the new entity.
            var replacement = _plasticMapper.Map(dto with
            {
                Id = target.Id,
                CompanyId = target.CompanyId,
                UserId = target.UserId,
                ProjectId = target.ProjectId,
                OriginalApTemplateId = target.OriginalApTemplateId,
                Name = target.Name,
                NameOver = target.NameOver
            });
            replacement.Key = target.Key;
            replacement.SourceType = target.SourceType;
            replacement.SourceProjectId = target.SourceProjectId;
            replacement.OriginalApTemplateId = target.OriginalApTemplateId;

            await _plasticRepository.ApplyChangesAsync(target, replacement);

            return new BaseResponse<ImportPlasticResponse>(true, new ImportPlasticResponse(_plasticMapper.Map(replacement)));
        }
        catch (JsonException je)
        {
            Console.WriteLine($"Import AP plastic JSON failed: {je.Message}");
            return new BaseResponse<ImportPlasticResponse>(false, null, "Invalid export data: JSON contains unexpected fields or invalid values");
        }
        catch (Exception e)
        {
            return new BaseResponse<ImportPlasticResponse>(false, null, e.Message);
        }
    }

    /// <summary>
    /// A blank path throws ArgumentException and a missing file throws FileNotFoundException;
    /// Handle's general catch returns their messages. Property names are matched ignoring case.
    /// </summary>
    private static async Task<ExportPlasticData?> ReadExportDataAsync(string filePath, CancellationToken cancellationToken)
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
        return JsonSerializer.Deserialize<ExportPlasticData>(json, options);
    }
}
