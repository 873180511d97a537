/*
 * Imports a plastic from an exported JSON file as a non-approved user copy. Checks on the path,
 * the file, the JSON, the template type and Data each return their own failure before any
 * repository call. The record is added in the caller's scope. When the Id is already taken, the
 * handler either replaces the existing record or imports under a new Guid, depending on Overwrite
 * and the existing record's approved flag.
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

public class ImportPlasticHandler : IRequestHandler<RequestImportPlastic, BaseResponse<ImportPlasticResponse>>
{
    public static class PrivateNames
    {
        public static string _plasticRepository => "_plasticRepository";
        public static string _plasticMapper => "_plasticMapper";
    }

    protected ImportPlasticHandler() { }

    public ImportPlasticHandler(IPlasticRepository plasticRepository, PlasticMapper plasticMapper)
    {
        _plasticRepository = plasticRepository;
        _plasticMapper = plasticMapper;
    }

    protected virtual IPlasticRepository _plasticRepository { get; }
    protected virtual PlasticMapper _plasticMapper { get; }
    
    public async Task<BaseResponse<ImportPlasticResponse>> Handle(RequestImportPlastic request, CancellationToken cancellationToken)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(request.FilePath))
            {
                return new BaseResponse<ImportPlasticResponse>(false, null, "FilePath must be provided");
            }
            if (!File.Exists(request.FilePath))
            {
                return new BaseResponse<ImportPlasticResponse>(false, null, "File not found");
            }
            var json = await File.ReadAllTextAsync(request.FilePath, cancellationToken);
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            var export = JsonSerializer.Deserialize<ExportPlasticData>(json, options);
            if (export == null)
            {
                return new BaseResponse<ImportPlasticResponse>(false, null, "Invalid export data");
            }
            if (!string.Equals(export.TemplateType, "Plastic", StringComparison.OrdinalIgnoreCase))
            {
                return new BaseResponse<ImportPlasticResponse>(false, null, "Invalid template type");
            }

            var dto = export.Data;
            if (dto == null)
            {
                return new BaseResponse<ImportPlasticResponse>(false, null, "Invalid export data");
            }

            // The imported copy never keeps the approved flag, whatever the file says.
            if (dto.IsBelmetoApproved)
            {
                dto = dto with { IsBelmetoApproved = false };
            }

            var targetId = dto.Id;
            var existing = await _plasticRepository.ReadByIdAsync(new Aura.API.Contract.ScopedId(dto.Id, request.CompanyId, request.UserId));

            // Cases: with no existing record, dto.Id is kept. If a record exists and Overwrite is
            // false, or that record is approved, a fresh Guid is used and both records remain. An
            // unapproved record with Overwrite true is deleted and its Id reused. For example,
            // Overwrite true against an approved record still gets a new Guid.
            if (existing is not null && (!request.Overwrite || existing.IsBelmetoApproved))
            {
                targetId = Guid.NewGuid();
            }
            else if (existing is not null && !existing.IsBelmetoApproved && request.Overwrite)
            {
                // The delete runs before AddAsync so the new record can take the same Id.
                await _plasticRepository.DeleteAsync(existing);
            }

            // ProjectId is always cleared and the scope is set to the caller, so the import is not
            // tied to the exported project.
            var mapped = _plasticMapper.Map(dto with
            {
                Id = targetId,
                CompanyId = request.CompanyId,
                UserId = request.UserId,
                ProjectId = null
            });

            await _plasticRepository.AddAsync(mapped);

            // The response maps the stored entity back to a DTO. It therefore shows the Id
            // actually used, which may differ from the one in the file.
            return new BaseResponse<ImportPlasticResponse>(true, new ImportPlasticResponse(_plasticMapper.Map(mapped)));
        }
        catch (JsonException je)
        {
            Console.WriteLine($"Import plastic JSON failed: {je.Message}");
            return new BaseResponse<ImportPlasticResponse>(false, null, "Invalid export data: JSON contains unexpected fields or invalid values");
        }
        catch (Exception e)
        {
            return new BaseResponse<ImportPlasticResponse>(false, null, e.Message);
        }
    }
}
