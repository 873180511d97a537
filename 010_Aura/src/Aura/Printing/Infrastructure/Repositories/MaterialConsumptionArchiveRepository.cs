/*
 * Writes per-job material consumption records and reads them back, either by job archive or as
 * totals. The two create methods build entities with new Guid keys and save them through the
 * shared PrintingDbContext. ReadStatDatas runs hand-written SQL on the context's own connection
 * instead of using LINQ. That SQL joins consumption rows to their job archives and sums
 * consumption per company, printer, material name and material type over four time windows. Each
 * public method checks the token from the injected cancellation service before doing any work.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using Microsoft.EntityFrameworkCore;
using Aura.Printing.Infrastructure.Data;
using System.Collections.Generic;
using Aura.API.Contract;
using System.Data.Common;

namespace Aura.Printing.Infrastructure.Repositories;

public class MaterialConsumptionArchiveRepository : IMaterialConsumptionArchiveRepository
{
    private readonly PrintingDbContext _monolithDbContext;
    private readonly ICancellationService _cancellationService;
    /// <summary>
    /// This is read on each access, so every call uses the token the cancellation service holds at
    /// that moment, not one captured at construction.
    /// </summary>
    private CancellationToken _cancellationToken =>
        _cancellationService.CancellationToken;

    public MaterialConsumptionArchiveRepository(
        PrintingDbContext monolithDbContext,
        ICancellationService cancellationService)
    {
        _monolithDbContext = monolithDbContext;
        _cancellationService = cancellationService;
    }

    public async Task<MaterialConsumptionArchive> CreateAsync(MaterialConsumptionArchiveData data)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // The key is generated here and not by the database, so the returned entity already
        // carries its Id.
        var toCreate = new MaterialConsumptionArchive(Guid.NewGuid(), data.JobArchiveId, data.MaterialName, data.Consumed, data.materialType);
        _monolithDbContext.MaterialConsumptionArchives.Add(toCreate);
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
        return toCreate;
    }

    public async Task<IEnumerable<MaterialConsumptionArchive>> CreateAsync(IEnumerable<MaterialConsumptionArchiveData> datas)
    {
        _cancellationToken.ThrowIfCancellationRequested();
        var created = new List<MaterialConsumptionArchive>();
        // Entities are only tracked inside the loop, and the single save below writes the whole
        // batch in one call. An empty input returns an empty list.
        foreach(var data in datas)
        {
            var archive = new MaterialConsumptionArchive(Guid.NewGuid(), data.JobArchiveId, data.MaterialName, data.Consumed, data.materialType);
            _monolithDbContext.MaterialConsumptionArchives.Add(archive);
            created.Add(archive);
        }
        await _monolithDbContext.SaveChangesAsync(_cancellationToken);
        return created;
    }

    /// <summary>
    /// Return company and printer ids along with the total consumed in the week, month, year and all
    /// </summary>
    public async Task<IEnumerable<MaterialConsumptionArchiveStatData>> ReadStatDatas(
        DateTime weekStart, DateTime monthStart, DateTime yearStart
    )
    {
        _cancellationToken.ThrowIfCancellationRequested();
        var result = new List<MaterialConsumptionArchiveStatData>();

        // Each CASE sum counts a row only when its job started strictly after the bound, so a job
        // starting exactly at weekStart adds nothing to ConsumedWeek. Take a row with Consumed 5
        // whose job started after monthStart but not after weekStart: it adds 0 to ConsumedWeek
        // and 5 to ConsumedMonth and ConsumedWhole, and it adds 5 to ConsumedYear only if the
        // start is also after yearStart. The inner join drops consumption rows that have no
        // matching job archive.
        var rawSqlString = @"SELECT 
""JobArchieves"".""CompanyId"", 
""JobArchieves"".""PrinterId"", 
""MaterialConsumptionArchives"".""MaterialName"", 
""MaterialConsumptionArchives"".""MaterialType"",
SUM(CASE WHEN ""JobArchieves"".""ActualStartTime"" > @weekStart
            THEN ""MaterialConsumptionArchives"".""Consumed"" ELSE 0 END) as ""ConsumedWeek"",
SUM(CASE WHEN ""JobArchieves"".""ActualStartTime"" > @monthStart
            THEN ""MaterialConsumptionArchives"".""Consumed"" ELSE 0 END) as ""ConsumedMonth"",
SUM(CASE WHEN ""JobArchieves"".""ActualStartTime"" > @yearStart
            THEN ""MaterialConsumptionArchives"".""Consumed"" ELSE 0 END) as ""ConsumedYear"",
SUM(""MaterialConsumptionArchives"".""Consumed"") as ""ConsumedWhole""
FROM ""MaterialConsumptionArchives""
INNER JOIN ""JobArchieves""
ON ""MaterialConsumptionArchives"".""JobArchiveId"" = ""JobArchieves"".""Id""
GROUP BY
""JobArchieves"".""CompanyId"", 
""JobArchieves"".""PrinterId"", 
""MaterialConsumptionArchives"".""MaterialName"", 
""MaterialConsumptionArchives"".""MaterialType""
";
        // The connection belongs to the DbContext and is borrowed here, not created.
        var connection = _monolithDbContext.Database.GetDbConnection();

        using(var command = connection.CreateCommand())
        {
            command.CommandText = rawSqlString;
            void AddParameter(string name, long value)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = name;
                parameter.Value = value;
                command.Parameters.Add(parameter);
            }
            // The bounds are sent as long tick counts, not as DateTime values, and the SQL
            // compares them directly with ActualStartTime.
            AddParameter("@weekStart", weekStart.Ticks);
            AddParameter("@monthStart", monthStart.Ticks);
            AddParameter("@yearStart", yearStart.Ticks);

            // The connection must be open before the command runs, and opening it through the
            // context lets the context manage its open state.
            await _monolithDbContext.Database.OpenConnectionAsync(_cancellationToken);
            using(var reader = command.ExecuteReader())
            {
                // With no rows the loop is skipped and an empty list is returned.
                if(reader.HasRows)
                {
                    while(reader.Read())
                    {
                        // Ordinals follow the SELECT list: 0 and 1 are the grouping ids, 2 and 3
                        // are name and type, and 4 to 7 are the week, month, year and whole sums.
                        var dataCompanyId = (Guid)reader.GetValue(0);
                        var dataPrinterId = (Guid)reader.GetValue(1);
                        var dataMaterialName = reader.GetString(2);
                        // The material type column is read as an integer and cast to the enum.
                        var dataMaterialType = (MaterialType)reader.GetInt32(3);
                        var dataConsumedWeek = reader.GetDouble(4);
                        var dataConsumedMonth = reader.GetDouble(5);
                        var dataConsumedYear = reader.GetDouble(6);
                        var dataConsumedWhole = reader.GetDouble(7);
                        result.Add(new MaterialConsumptionArchiveStatData(
                            dataCompanyId, dataPrinterId, dataMaterialName, dataMaterialType,
                            dataConsumedWeek, dataConsumedMonth, dataConsumedYear, dataConsumedWhole
                        ));
                    }
                }
                return result;
            }
        }
    }

    public async Task<IEnumerable<MaterialConsumptionArchive>> ReadByArchiveIdAsync(
        Guid archiveId
    )
    {
        _cancellationToken.ThrowIfCancellationRequested();
        // This returns an empty list when the archive has no consumption rows.
        return await _monolithDbContext.MaterialConsumptionArchives
            .Where(a => a.JobArchiveId == archiveId)
            .ToListAsync();
    }
}
