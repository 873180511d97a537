/*
 * Creates, renames and deletes companies through the company repository, and after a successful
 * bulk insert seeds each new company's dependent records through other services. Every repository
 * call passes the token read from the shared cancellation service at the moment of the call.
 * Deletion always removes a company's stats before its company row. Single creation returns the
 * repository result and seeds nothing.
 */
using Aura.Util;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;

namespace Aura.Monolith.Domain.Services.Entities;

/// <summary>
/// The caller supplies the Id, and it is passed unchanged into the new entity.
/// </summary>
public record CreateCompanyData(Guid Id, string Name);

/// <summary>
/// UpdateAsync applies only Name; Id is used to look up the existing company.
/// </summary>
public record UpdateCompanyData(Guid Id, string Name);

public class CompanyServiceM : ICompanyServiceM
{
    private readonly IMonolithCompanyRepository _monolithCompanyRepository;
    private readonly ICompanyStatServiceM _companyStatService;
    private readonly ICancellationService _cancellationService;
    private readonly ISourceGroupServiceM _sourceGroupService;

    private readonly ITotalPrintTimeByWeekDayCompanyStatServiceM
        _totalPrintTimeByWeekDayCompanyStatService;

    /// <summary>
    /// Read on every access, so each call gets whatever token the cancellation service holds at
    /// that moment.
    /// </summary>
    private CancellationToken CancellationToken => _cancellationService.CancellationToken;

    public CompanyServiceM(IMonolithCompanyRepository monolithCompanyRepository,
        ICompanyStatServiceM companyStatService,
        ICancellationService cancellationService,
        ISourceGroupServiceM sourceGroupService,
        ITotalPrintTimeByWeekDayCompanyStatServiceM totalPrintTimeByWeekDayCompanyStatService)
    {
        _monolithCompanyRepository = monolithCompanyRepository;
        _companyStatService = companyStatService;
        _cancellationService = cancellationService;
        _sourceGroupService = sourceGroupService;
        _totalPrintTimeByWeekDayCompanyStatService = totalPrintTimeByWeekDayCompanyStatService;
    }

    public async Task<RequestResult<MonolithCompany>> CreateAsync(CreateCompanyData data)
    {
        var entity = new MonolithCompany(data.Id, data.Name);
        var result = await _monolithCompanyRepository.CreateAsync(entity, CancellationToken);
        if (result.IsOk())
        {
            var payload = result.Payload;
        }
        return result;
    }

    /// <summary>
    /// Only when the bulk insert succeeds does each new company get its stats records and one static
    /// source group named "Void" with no user. The creation order is kept: stats first, then the
    /// group.
    /// </summary>
    public async Task CreateAsync(IEnumerable<CreateCompanyData> datas)
    {
        // Materialized once because the input is used twice, for the entities and for the ids, and
        // a lazy source would otherwise be enumerated twice.
        var datasList = datas.ToList();
        var entities = datasList.Select(a => new MonolithCompany(a.Id, a.Name));
        var result = await _monolithCompanyRepository.CreateManyAsync(entities, CancellationToken);
        if (result.IsOk())
        {
            // The ids come from the input list rather than from the repository result, so every
            // input company is seeded.
            var ids = datasList.Select(a => a.Id).ToList();
            await _companyStatService.CreateManyAsync(ids);
            await _totalPrintTimeByWeekDayCompanyStatService.CreateByIdsAsync(ids);
            await _sourceGroupService.CreateManyAsync(ids.Select(id =>
                new CreateSourceGroupData(
                    Name: "Void",
                    Description: null,
                    CompanyId: id,
                    UserId: null,
                    IsVoid: true)));
        }
    }

    public async Task UpdateAsync(UpdateCompanyData data)
    {
        var readResult =
            await _monolithCompanyRepository.ReadByIdAsync(data.Id, CancellationToken, false);
        // A failed read or a missing company ends the call silently, and the caller gets no
        // signal.
        if (!readResult.IsOk() || readResult.Payload == null) return;

        readResult.Payload.Name = data.Name;
        await _monolithCompanyRepository.UpdateAsync(readResult.Payload, CancellationToken);
    }

    public async Task DeleteAsync(Guid companyId)
    {
        // Stats go first, then the company row.
        await _companyStatService.DeleteAsync(companyId);
        await _monolithCompanyRepository.DeleteAsync(companyId, CancellationToken);
    }

    public async Task DeleteAsync(IEnumerable<Guid> companyIds)
    {
        var datasList = companyIds.ToList();
        // Stats are deleted one id at a time, in sequence, before a single bulk delete of all the
        // companies.
        foreach (var id in datasList)
        {
            await _companyStatService.DeleteAsync(id);
        }

        await _monolithCompanyRepository.DeleteManyAsync(datasList, CancellationToken);
    }
}
