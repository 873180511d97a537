using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using Aura.API.Contract;
using Aura.Monolith.API.Contract.Requests.Job;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services;
using Aura.Printing.Infrastructure.Data;
using Aura.Util;

namespace Aura.Printing.Infrastructure.Repositories;

/// <summary> Репозиторий заданий печати. </summary>
public partial class JobRepository : IJobRepository
{
    /// <summary> Первая буква сообщения. </summary>
    private const string FIRST_LETTER = "a";
    
    /// <summary> Контекст БД монолита. </summary>
    private readonly PrintingDbContext _monolithDbContext;

    /// <summary> Сервис принтеров в памяти. </summary>
    private readonly IPrinterInMemoryService _printerInMemoryService;
    
    /// <summary> Конструктор.</summary>
    /// <param name="monolithDbContext"> Контекст БД монолита.</param>
    /// <param name="printerInMemoryService"> Сервис принтеров в памяти.</param>
    public JobRepository(PrintingDbContext monolithDbContext, IPrinterInMemoryService printerInMemoryService)
    {
        _monolithDbContext = monolithDbContext;
        _printerInMemoryService = printerInMemoryService;
    }

    /// <summary> Создать задание печати. </summary>
    /// <param name="jobData"> Данные создаваемого задания.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Задание печати.</returns>
    public async Task<RequestResult<Job>> CreateAsync(JobData jobData, CancellationToken cancellationToken)
    {
        // Если прерывание, вернуть значение
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<Job>(DbRequestStatus.Break, null);

        // A caller-supplied id is kept so the job can be correlated with an external record. When
        // none is given, a new Guid is generated. The creation time is always set here in UTC, not
        // taken from jobData.
        var id = jobData.Id ?? Guid.NewGuid();
        var creationTime = DateTime.UtcNow;
        var job = new Job(
            id,
            jobData.CompanyId,
            jobData.PrintJobSourceId,
            jobData.LocalFilename,
            jobData.PrinterId,
            jobData.UserId,
            creationTime,
            jobData.Order,
            jobData.ActualStartTime);
        await _monolithDbContext.Jobs.AddAsync(job, cancellationToken);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        // Re-reading deeply after saving returns the job with its source, consumptions and printer
        // loaded, instead of only the bare entity that was added.
        return await ReadAsync(id, cancellationToken, true);
    }

    /// <summary> Прочитать задание печати монолита. </summary>
    /// <param name="id"> id задания.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <param name="isDeep"> Загрузить вложенные зависимые объекты тоже.</param>
    /// <returns> Задание печати.</returns>
    public async Task<RequestResult<Job>> ReadAsync(Guid id, CancellationToken cancellationToken, bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<Job>(DbRequestStatus.Break, null);

        Job? job;
        if (isDeep)
            job = await _monolithDbContext.Jobs
                .Include(a => a.Source)
                   .ThenInclude(a => a.MaterialConsumptions)
                .Include(a => a.Printer)
                .SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
        else
            job = await _monolithDbContext.Jobs.SingleOrDefaultAsync(a => a.Id == id, cancellationToken);
              
        // A missing job still returns status Ok with a null value. Callers must test the value,
        // not only the status.
        return new RequestResult<Job>(DbRequestStatus.Ok, job);
    }

    /// <summary> Прочитать задания печати по списку id. </summary>
    /// <param name="ids"> id заданий.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <param name="isDeep"> Загрузить вложенные зависимые объекты тоже.</param>
    /// <returns> Задание печати.</returns>
    public async Task<RequestResult<IEnumerable<Job>>> ReadByIdsAsync(IEnumerable<Guid> ids, CancellationToken cancellationToken, bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Break, null);

        List<Job> jobs;
        
        if (isDeep)
            jobs = await _monolithDbContext.Jobs
                .Include(a => a.Source)
                .Include(a => a.Printer)
                .Where(a => ids.Contains(a.Id))
                .ToListAsync(cancellationToken);
        else
            jobs = await _monolithDbContext.Jobs.Where(a => ids.Contains(a.Id)).ToListAsync(cancellationToken);

        return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Ok, jobs);
    }
    
    /// <summary> Прочитать задание печати монолита по id задания ведущей системы. </summary>
    /// <param name="idPrintJobSource"> id задания ведущей системы.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <param name="isDeep"> Загрузить вложенные зависимые объекты тоже.</param>
    /// <returns> Задание печати.</returns>
    public async Task<RequestResult<IEnumerable<Job>>> ReadByIdSourceAsync(Guid idPrintJobSource, CancellationToken cancellationToken, bool isDeep)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Break, null);

        List<Job> jobs;
        if (isDeep)
            jobs = await _monolithDbContext.Jobs
                .Include(a => a.Source)
                .Include(a => a.Printer)
                .Where(a => a.PrintJobSourceId == idPrintJobSource)
                .ToListAsync(cancellationToken);
        else
            jobs = await _monolithDbContext.Jobs
                .Where(a => a.PrintJobSourceId == idPrintJobSource)
                .ToListAsync(cancellationToken);
        
        return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Ok, jobs);
    }
    
    // Специфицировать базовый запрос чтения
    protected virtual IQueryable<Job> SpecifyQueryDeep(IQueryable<Job> query, bool isDeep)
    {
        if (isDeep)
        {
            query = query.Include(a => a.Source);
            query = query.Include(a => a.Printer);
        }

        return query;
    }
    
    // Специфицировать базовый запрос чтения
    protected virtual IQueryable<Job> SpecifyQuery(IQueryable<Job> query, JobQueryAdditions? additions, bool isDeep)
    {
        // Специфицировать запрос вложенных сущностей
        query = SpecifyQueryDeep(query, isDeep);

        // Добавить в запрос сортировку
        if (additions != null)
        {
            // Sorting is applied before Skip/Take so that paging works over an ordered set.
            // Reversing these steps would page an unordered result.
            query = SpecifyQuerySortBy(query, additions.Value);
            
            // Пагинация
            if (additions.Value.PageSize > 0)
                query = query
                    .Skip(additions.Value.PageSize * additions.Value.Page)
                    .Take(additions.Value.PageSize);
        }
            
        return query;
    }

    // Добавить в запрос сортировку; по прогрессу сортирует вызывающий (в памяти)
    protected virtual IQueryable<Job> SpecifyQuerySortBy(IQueryable<Job> query, JobQueryAdditions additions)
    {
        if (!additions.SortBy.HasValue || !additions.SortMode.HasValue)
            return query;

        var asc = additions.SortMode.Value == SortMode.Ascending;
        return additions.SortBy.Value switch
        {
            JobSortBy.BY_AUTHOR => asc ? query.OrderBy(a => a.UserId).ThenBy(a => a.Id) : query.OrderByDescending(a => a.UserId).ThenBy(a => a.Id),
            JobSortBy.BY_ORDER => asc ? query.OrderBy(a => a.Order).ThenBy(a => a.Id) : query.OrderByDescending(a => a.Order).ThenBy(a => a.Id),
            JobSortBy.BY_DATE => asc ? query.OrderBy(a => a.CreationDateTime).ThenBy(a => a.Id) : query.OrderByDescending(a => a.CreationDateTime).ThenBy(a => a.Id),
            JobSortBy.BY_CREATION_DATE => asc ? query.OrderBy(a => a.Source!.CreationDateTime).ThenBy(a => a.Id) : query.OrderByDescending(a => a.Source!.CreationDateTime).ThenBy(a => a.Id),
            JobSortBy.BY_FILE => asc ? query.OrderBy(a => a.LocalFilename).ThenBy(a => a.Id) : query.OrderByDescending(a => a.LocalFilename).ThenBy(a => a.Id),
            JobSortBy.BY_PRINTER => asc ? query.OrderBy(a => a.Printer.Name).ThenBy(a => a.Id) : query.OrderByDescending(a => a.Printer.Name).ThenBy(a => a.Id),
            _ => query
        };
    }

    /// <summary> Прочитать задания печати из монолита по id принтера. </summary>
    /// <param name="printerId"> id принтера.</param>
    /// <param name="additions"> Дополнения (сортировка и т.п.).</param>
    /// <param name="isDeep"> Загрузить вложенные зависимые объекты тоже.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Задания печати.</returns>
    public virtual async Task<RequestResult<IEnumerable<Job>>> ReadByPrinterIdAsync(Guid printerId, JobQueryAdditions additions, bool isDeep, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Break, null);

        var query = _monolithDbContext.Jobs.Where(a => a.PrinterId == printerId);

        // Специфицировать запрос
        query = SpecifyQuery(query, additions, isDeep);

        // The query is run synchronously with ToList inside an async method, and the cancellation
        // token is checked only once, before the query.
        return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Ok, query.ToList());
    }
    
    /// <summary> Прочитать задания печати из монолита по id принтера и диапазону количества. </summary>
    /// <param name="idPrinter"> id принтера.</param>
    /// <param name="orderThreshold"> Пороговое значение для сравнения.</param>
    /// <param name="additions"> Доп. условия (сортировка и т.п.).</param>
    /// <param name="isDeep"> Загрузить вложенные зависимые объекты тоже.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Задание печати.</returns>
    public virtual async Task<RequestResult<IEnumerable<Job>>> ReadOrderMoreAsync(Guid idPrinter, int orderThreshold, JobQueryAdditions additions, bool isDeep, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Break, null);

        // Strictly greater, so the job at orderThreshold itself is excluded, and jobs with a null
        // Order never match.
        var query = _monolithDbContext.Jobs.Where(a => a.PrinterId == idPrinter && a.Order > orderThreshold);
        
        // Специфицировать запрос
        query = SpecifyQuery(query, additions, isDeep);

        return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Ok, query.ToList());
    }
    
    /// <summary> Прочитать задания печати из монолита по id принтера и диапазону количества. </summary>
    /// <param name="printerId"> id принтера.</param>
    /// <param name="orderThreshold"> Пороговое значение для сравнения.</param>
    /// <param name="additions"> Доп. условия (сортировка и т.п.).</param>
    /// <param name="isDeep"> Загрузить вложенные зависимые объекты тоже.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Задание печати.</returns>
    public virtual async Task<RequestResult<IEnumerable<Job>>> ReadOrderLessAsync(Guid printerId, int orderThreshold, JobQueryAdditions additions, bool isDeep, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Break, null);

        // Jobs without an Order are treated as ahead of any threshold and included here. The
        // strict comparison still excludes the job that sits exactly at the threshold.
        var query = _monolithDbContext.Jobs.Where(a => a.PrinterId == printerId && (a.Order < orderThreshold || a.Order == null));
        
        // Специфицировать запрос
        query = SpecifyQuery(query, additions, isDeep);

        return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Ok, query.ToList());
    }
    
    /// <summary> Прочитать Задание печати из монолита по id принтера и порядку. </summary>
    /// <param name="printerId"> id принтера.</param>
    /// <param name="order"> Порядок печати.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Задание печати.</returns>
    public virtual async Task<RequestResult<Job>> ReadByPrinterIdOrderExactAsync(Guid printerId, int? order, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<Job>(DbRequestStatus.Break, null);

        // SingleOrDefault throws if two jobs on the printer share the same Order, so this relies
        // on orders being unique per printer. Passing null matches a job with no Order.
        var job = await _monolithDbContext.Jobs.SingleOrDefaultAsync(a => a.PrinterId == printerId && a.Order == order, cancellationToken);
        return new RequestResult<Job>(DbRequestStatus.Ok, job);
    }
    
    /// <summary> Прочитать в задании печати в монолите по id пользователя. </summary>
    /// <param name="userId"> id пользователя.</param>
    /// <param name="additions"> Доп. условия (сортировка и т.п.).</param>
    /// <param name="isDeep"> Загрузить вложенные зависимые объекты тоже.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Задания печати.</returns>
    public virtual async Task<RequestResult<IEnumerable<Job>>> ReadByUserIdAsync(Guid userId, JobQueryAdditions? additions, bool isDeep, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Break, null);

        var query = _monolithDbContext.Jobs.Where(a => a.UserId == userId);
        
        // Специфицировать запрос
        query = SpecifyQuery(query, additions, isDeep);

        return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Ok, query.ToList());
    }
    
    /// <summary> Прочитать задания печати в монолите по списку id пользователей. </summary>
    /// <param name="userIds"> id пользователей.</param>
    /// <param name="additions"> Доп. условия (сортировка и т.п.).</param>
    /// <param name="isDeep"> Загрузить вложенные зависимые объекты тоже.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Задание печати.</returns>
    public virtual async Task<RequestResult<IEnumerable<Job>>> ReadByUserIdAsync(IEnumerable<Guid> userIds, JobQueryAdditions additions, bool isDeep, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Break, null);

        // Jobs with no UserId are excluded before the Contains test, so the comparison is never
        // done on a null.
        var query = _monolithDbContext.Jobs.Where(a => a.UserId.HasValue && userIds.Contains(a.UserId.Value));
        
        // Специфицировать запрос
        query = SpecifyQuery(query, additions, isDeep);

        return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Ok, query.ToList());
    }

    /// <summary> Прочитать задания печати из монолита по id компании. </summary>
    /// <param name="companyId"> id компании.</param>
    /// <param name="additions"> Доп. условия (сортировка и т.п.).</param>
    /// <param name="isDeep"> Загрузить вложенные зависимые объекты тоже.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Задание печати.</returns>
    public virtual async Task<RequestResult<IEnumerable<Job>>> ReadByIdCompanyAsync(Guid companyId, JobQueryAdditions additions, bool isDeep, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Break, null);

        var query = _monolithDbContext.Jobs.Where(a => a.CompanyId == companyId);
        
        // Специфицировать запрос
        query = SpecifyQuery(query, additions, isDeep);

        return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Ok, query.ToList());
    }
    
    /// <summary> Прочитать задания печати в состоянии "к печати". </summary>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Задания печати, готовые к запуску.</returns>
    public async Task<RequestResult<IEnumerable<Job>>> ReadToStartAsync(CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Break, null);

        // The idle-printer list comes from in-memory state, not the database, so the result
        // depends on that service's current snapshot. A printer counts as free only when it is
        // Waiting and has no job invoked.
        var freePrinters = _printerInMemoryService.ReadAll()
            // Принтер готов к приему новых заданий.
            .Where(a => a.Item2.State == PrinterState.Waiting
                        && !a.Item2.JobInvoked)
            .ToList();

        // Only jobs at the head of a queue (Order exactly 0) that have not yet started are
        // candidates. The whole candidate set is loaded with its source, consumptions and printer
        // before matching, so the printer join runs in memory.
        var printJobs = _monolithDbContext.Jobs
                .Include(a => a.Source)
                    .ThenInclude(a => a.MaterialConsumptions)
                .Include(a => a.Printer)
                .Where(a => a.Order != null 
                            && a.Order == 0
                            && a.ActualStartTime == null
                            )
            .ToList();

        // Cross join of idle printers and queued jobs, filtered on printer id, so a printer
        // matches only jobs already assigned to it. A printer with several order-0 jobs yields all
        // of them, and a job whose printer is busy or absent from the in-memory list is dropped.
        var readyPrintJobs =
            from t in from printer in freePrinters
                     from printJob in printJobs
                     select new { printer, printJob }
            where t.printer.Item1 == t.printJob.PrinterId
            select t.printJob;

        return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Ok, readyPrintJobs.ToList());
    }
    
    /// <summary> Прочитать count-смежные для Job к заданию в печать. </summary>
    /// <param name="jobId"> Id печатаемого задания.</param>
    /// <param name="count">Количество смежного выбора</param>
    public async Task<IEnumerable<Job>> ReadAdjacent(Guid jobId, int count)
    {
        // Unlike the other reads, this method takes no cancellation token and returns a bare
        // sequence, not a RequestResult.
        var job = await _monolithDbContext.Jobs.FirstOrDefaultAsync(a => a.Id == jobId);

        if (job == null || job.Order == null)
            return Enumerable.Empty<Job>();

        // The window is inclusive on both sides: Order 5 and count 2 give orders 3 to 7 on the
        // same printer, excluding the job itself. A job that is missing or has no Order yields an
        // empty sequence rather than an error.
        var minOrder = job.Order.Value - count;
        var maxOrder = job.Order.Value + count;

        return await _monolithDbContext.Jobs
            .Where(a => a.Id != jobId
                        && a.PrinterId == job.PrinterId
                        && a.Order != null 
                        && a.Order >= minOrder 
                        && a.Order <= maxOrder)
            .ToListAsync();
    }
    
    /// <summary> Прочитать количество заданий печати у пользователей.</summary>
    /// <param name="ids"> Id пользователей.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Кол-во заданий для каждого из пользователей.</returns>
    public async Task<RequestResult<IEnumerable<(Guid, int)>>> ReadCountsAsync(
        IEnumerable<Guid> ids, CancellationToken cancellationToken)
    {
        // Left join from the given ids to jobs so that users with no jobs still appear. The
        // missing side becomes Guid.Empty and is excluded from the count, so such a user gets 0.
        // Because ids is an in-memory sequence it leads the join, and grouping and counting run on
        // the client over the whole Jobs set.
        var jobCounts = (
                from id in ids
                    // Выбрать задания печати монолита по id пользователя
                    join ja in _monolithDbContext.Jobs on (Guid?)id equals ja.UserId into ps
                from a in ps.DefaultIfEmpty()
                select new { id, jobAdded = a == null ? Guid.Empty : a.Id }
            ).GroupBy(jwa => jwa.id)
            .Select(gr => new { userId = gr.Key, count = gr.Count(a => a.jobAdded != Guid.Empty) })
            .ToList()
            .Select(a => new ValueTuple<Guid, int>(a.userId, a.count));

        return new RequestResult<IEnumerable<(Guid, int)>>(DbRequestStatus.Ok, jobCounts);
    }
    
        /// <summary> Прочитать количество заданий печати, сгруппированных по пользователю. </summary>
        /// <param name="companyId">Id компании</param>
        /// <param name="pageSize">Размер страницы</param>
        /// <param name="page">Номер страницы</param>
        /// <param name="sortMode">Тип сортировки</param>
        /// <returns>Кол-во заданий для каждого из пользователей.</returns>
        public async Task<RequestResult<IEnumerable<Guid>>>
            ReadUsersByJobCountPaged(Guid companyId, int pageSize, int page, SortMode sortMode)
        {
           // Same left-join-and-count pattern as ReadCountsAsync, but rooted in the users of one
           // company, so every user of that company is returned once, including those with zero
           // jobs.
           var query =  _monolithDbContext.MonolithUsers.Where(user => user.CompanyId == companyId)
                // выбираем всех пользователей по id
                .GroupJoin(
                    _monolithDbContext.Jobs, // выбираем все задачи печати
                    user => user.Id,
                    job => job.UserId,
                    (user, userJobs) => new { user, userJobs }
                    )
                .SelectMany(
                    h => h.userJobs.DefaultIfEmpty(),   // сохраняем пользователей без задач по печати
                    (userWithJobs, job) => new { userId = userWithJobs.user.Id, jobId = job == null ? Guid.Empty : job.Id }
                )
                .GroupBy(tt => tt.userId)
                .Select(gr1 => new  { userId = gr1.Key, count = gr1.Count(a => a.jobId != Guid.Empty) })
                .Select(a => a);

            // Сортировать
            if (sortMode == SortMode.LessToGreat)
                query = query.OrderBy(a => a.count).ThenBy(a => a.userId);
            else if (sortMode == SortMode.GreatToLess)
                query = query.OrderByDescending(a => a.count).ThenBy(a => a.userId);
            
            // Пагинация
            if (pageSize > 0)
                query = query
                    .Skip(pageSize * page)
                    .Take(pageSize);

            var results = await query.ToListAsync();
            var res = results.Select(a => a.userId);
            
            return new RequestResult<IEnumerable<Guid>>(DbRequestStatus.Ok, res);
        }
    
    /// <summary> Обновить задание печати монолита. </summary>
    /// <param name="job"> Обновляемое задание.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Обновленное задание.</returns>
    public async Task<RequestResult<Job>> UpdateAsync(Job job, CancellationToken cancellationToken)
    {
        // Если прерывание, вернуть значение
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<Job>(DbRequestStatus.Break, null);
        
        // Update marks the whole graph reachable from job as modified, so every column is written,
        // not just the changed ones.
        var updJob = _monolithDbContext.Update(job);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult<Job>(DbRequestStatus.Ok, updJob.Entity);
    }

    /// <summary> Обновить задание печати монолита. </summary>
    /// <param name="jobs"> Обновляемое задание.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Обновленное задание.</returns>
    public async Task<RequestResult<IEnumerable<Job>>> UpdateAsync(IEnumerable<Job> jobs, CancellationToken cancellationToken)
    {
        // Если прерывание, вернуть значение
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Break, null);
        
        _monolithDbContext.UpdateRange(jobs);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        // The passed-in sequence is returned as is. If it is lazy, enumerating it again re-runs
        // its source.
        return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Ok, jobs);
    }

    /// <summary> Удалить задание печати монолита. </summary>
    /// <param name="job"> Удаляемое задание.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Удаленное задание.</returns>
    public async Task<RequestResult<Job>> DeleteAsync(Job job, CancellationToken cancellationToken)
    {
        // Если прерывание, вернуть значение
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<Job>(DbRequestStatus.Break, null);
        
        // Прочитать задание
        var res = await ReadAsync(job.Id, cancellationToken, false);
        if (!res.IsOk() || res.Payload == null)
            return new RequestResult<Job>(DbRequestStatus.NotFound, null);

        var delJob = _monolithDbContext.Jobs.Remove(job);
        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult<Job>(DbRequestStatus.Ok, delJob.Entity);
    }
    
    /// <summary> Удалить задания печати монолита. </summary>
    /// <param name="jobs"> Удаляемые задания.</param>
    /// <param name="cancellationToken"> Токен прерывания.</param>
    /// <returns> Удаленные задания.</returns>
    public async Task<RequestResult<IEnumerable<Job>>> DeleteAsync(IEnumerable<Job> jobs, CancellationToken cancellationToken)
    {
        // Если прерывание, вернуть значение
        if (cancellationToken.IsCancellationRequested)
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Break, null);
        
        // Прочитать задания
        var res = await ReadByIdsAsync(jobs.Select(a => a.Id), cancellationToken, false);
        if (!res.IsOk() || res.Payload!.Count() != jobs.Select(a => a.Id).Distinct().Count())
            return new RequestResult<IEnumerable<Job>>(DbRequestStatus.NotFound, null);

        _monolithDbContext.Jobs.RemoveRange(jobs);

        await _monolithDbContext.SaveChangesAsync(cancellationToken);
        return new RequestResult<IEnumerable<Job>>(DbRequestStatus.Ok, jobs);
    }
    
    /// <summary> Имена приватных членов класса. </summary>
    public static class PrivateNames
    {
        /// <summary> Имя приватного метода специфицировать запрос. </summary>
        public static string SpecifyQueryDeepName => nameof(SpecifyQueryDeep);
        
        /// <summary> Имя приватного метода специфицировать запрос. </summary>
        public static string SpecifyQuerySortByName => nameof(SpecifyQuerySortBy);

        /// <summary> Имя приватного метода специфицировать запрос. </summary>
        public static string SpecifyQueryName => nameof(SpecifyQuery);
    }
}
