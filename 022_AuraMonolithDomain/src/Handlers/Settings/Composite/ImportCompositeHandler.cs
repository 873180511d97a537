using System.Text.Json;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Composite;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Mappers;
using Aura.Monolith.Domain.Repositories;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Composite;

public class ImportCompositeHandler : IRequestHandler<RequestImportComposite, BaseResponse<ImportCompositeResponse>>
{
    public static class PrivateNames
    {
        public static string _compositeRepository => "_compositeRepository";
        public static string _compositeMapper => "_compositeMapper";
    }

    protected ImportCompositeHandler() { }

    public ImportCompositeHandler(ICompositeRepository compositeRepository, CompositeMapper compositeMapper)
    {
        _compositeRepository = compositeRepository;
        _compositeMapper = compositeMapper;
    }

    protected virtual ICompositeRepository _compositeRepository { get; }
    protected virtual CompositeMapper _compositeMapper { get; }
    
    public async Task<BaseResponse<ImportCompositeResponse>> Handle(RequestImportComposite request, CancellationToken cancellationToken)
    {
        try
        {
            if (string.IsNullOrWhiteSpace(request.FilePath))
            {
                return new BaseResponse<ImportCompositeResponse>(false, null, "FilePath must be provided");
            }
            if (!File.Exists(request.FilePath))
            {
                return new BaseResponse<ImportCompositeResponse>(false, null, "File not found");
            }
            var json = await File.ReadAllTextAsync(request.FilePath, cancellationToken);
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            var export = JsonSerializer.Deserialize<ExportCompositeData>(json, options);
            if (export == null)
            {
                return new BaseResponse<ImportCompositeResponse>(false, null, "Invalid export data");
            }
            if (!string.Equals(export.TemplateType, "Composite", StringComparison.OrdinalIgnoreCase))
            {
                return new BaseResponse<ImportCompositeResponse>(false, null, "Invalid template type");
            }

            var dto = export.Data;
            if (dto == null)
            {
                return new BaseResponse<ImportCompositeResponse>(false, null, "Invalid export data");
            }

            if (dto.IsBelmetoApproved)
            {
                dto = dto with { IsBelmetoApproved = false };
            }

            var targetId = dto.Id;
            var existing = await _compositeRepository.ReadByIdAsync(new Aura.API.Contract.ScopedId(dto.Id, request.CompanyId, request.UserId));

            if (existing is not null && (!request.Overwrite || existing.IsBelmetoApproved))
            {
                targetId = Guid.NewGuid();
            }
            else if (existing is not null && !existing.IsBelmetoApproved && request.Overwrite)
            {
                await _compositeRepository.DeleteAsync(existing);
            }

            var mapped = _compositeMapper.Map(dto with
            {
                Id = targetId,
                CompanyId = request.CompanyId,
                UserId = request.UserId,
                ProjectId = null
            });

            await _compositeRepository.AddAsync(mapped);

            return new BaseResponse<ImportCompositeResponse>(true, new ImportCompositeResponse(_compositeMapper.Map(mapped)));
        }
        catch (JsonException je)
        {
            Console.WriteLine($"Import composite JSON failed: {je.Message}");
            return new BaseResponse<ImportCompositeResponse>(false, null, "Invalid export data: JSON contains unexpected fields or invalid values");
        }
        catch (Exception e)
        {
            return new BaseResponse<ImportCompositeResponse>(false, null, e.Message);
        }
    }
}
