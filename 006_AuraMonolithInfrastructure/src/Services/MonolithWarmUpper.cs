/*
 * Keeps local companies, users and printers in step with a bus service when the host starts, and
 * reconciles the stat tables kept for each of them. StartAsync starts an identity worker that runs
 * StartCompanies and then StartUsers. Each sets a loaded flag when it succeeds. Whichever call
 * finds both flags true starts a second worker, which syncs printers and then printer stats. The
 * three stat methods, StartCompanyStats, StartUserStats and StartPrinterStats, share one pattern:
 * read the ids in the main repository and in the stat repository, create stats for ids missing on
 * the stat side, and delete stats whose ids are gone. StopAsync force-stops whichever workers
 * exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.API.Contract.Internal.Identity;
using Aura.Monolith.Domain.Services;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Printing.Domain.Services.Entities;
using Aura.Util;
using Aura.Util.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using NLog;
using IServiceForScoped = Aura.Util.Services.IServiceForScoped;

namespace Aura.Monolith.Infrastructure.Services;

/// <summary>
/// Hosted service whose loaded flags are shared between the workers and the methods they call.
/// </summary>
public class MonolithWarmUpper : IHostedService
{
	private readonly IServiceScopeFactory _serviceScopeFactory;

	private readonly IServiceForScoped _serviceForScoped;

	private readonly ICancellationService _cancellationService;

	/// <summary>
	/// Read from the cancellation service on every access, so the token passed to StartAsync is
	/// never used by the warm-up calls.
	/// </summary>
	private CancellationToken _cancellationToken => _cancellationService.CancellationToken;

	/// <summary>
	/// Passed as the first constructor argument to both StabilityWorker instances.
	/// </summary>
	private const int HEART_BEAT = 30000;

	/// <summary>
	/// Set by StartCompanies and read by IdentityWorkerCheck and the printer-worker trigger.
	/// </summary>
	protected bool _companiesLoaded;

	protected bool _usersLoaded;

	protected bool _printersLoaded;
	/// <summary>
	/// Becomes true only after a successful cache removal, so later user runs skip that step.
	/// </summary>
	private bool _projectCacheCleaned;
	/// <summary>
	/// Holds 0 or 1, and is switched with Interlocked so only one cache removal runs at a time.
	/// </summary>
	private int _projectCacheCleanupRunning;

	public MonolithWarmUpper(IServiceScopeFactory serviceScopeFactory, IServiceForScoped serviceForScoped, ICancellationService cancellationService)
	{
		_serviceScopeFactory = serviceScopeFactory;
		_serviceForScoped = serviceForScoped;
		_cancellationService = cancellationService;
	}

	private StabilityWorker? _identityWorker;

	private StabilityWorker? _busWorker;

	/// <summary>
	/// Companies are synced before users, and only StartUsers can see both flags true on the first
	/// pass.
	/// </summary>
	private async Task IdentityWorkerToDo()
	{
		await StartCompanies();
		await StartUsers();
	}

	private bool IdentityWorkerCheck()
	{
		return _companiesLoaded && _usersLoaded;
	}

	private async Task BusWorkerToDo()
	{
		await StartPrinters();
	}

	private bool BusWorkerCheck()
	{
		return _printersLoaded;
	}

	public async Task StartAsync(CancellationToken cancellationToken)
	{
		// Only the identity worker starts here; the bus worker starts later from
		// StartPrintersWorker.
		_identityWorker = new StabilityWorker(HEART_BEAT, IdentityWorkerToDo, IdentityWorkerCheck);
		_identityWorker.Start();
	}

	protected virtual async Task StartCompanies()
	{
		try
		{
			using IServiceScope serviceScope = _serviceScopeFactory.CreateScope();
			ILogger currentClassLogger = LogManager.GetCurrentClassLogger();
			IMonolithCompanyRepository instance = _serviceForScoped.GetInstance<IMonolithCompanyRepository>(serviceScope.ServiceProvider);
			IMonolithBusServiceOutput instance2 = _serviceForScoped.GetInstance<IMonolithBusServiceOutput>(serviceScope.ServiceProvider);
			ICompanyServiceM instance3 = _serviceForScoped.GetInstance<ICompanyServiceM>(serviceScope.ServiceProvider);
			RequestResult<IEnumerable<Guid>> requestResult = await instance.ReadAllIdsAsync(_cancellationService.CancellationToken);
			if (requestResult.IsOk())
			{
				CompanyChangesResponse response;
				try
				{
					// The bus call receives every locally known company id, or an empty list when
					// the read returns nothing.
					List<Guid> list = new List<Guid>();
					if (requestResult.Payload != null && requestResult.Payload.Any())
					{
						list.AddRange(requestResult.Payload);
					}
					response = await instance2.ReadCompaniesChangesAsync(list);
				}
				catch (Exception exception)
				{
					currentClassLogger.Error(exception);
					_companiesLoaded = false;
					return;
				}
				// The flag is set before the creates and deletes run, so an exception thrown by
				// them leaves it true and propagates out of the method.
				_companiesLoaded = true;
				if (response.New != null && response.New.Any())
				{
					// Each new company becomes a CreateCompanyData built from only its Id and
					// Name.
					await instance3.CreateAsync(response.New.Select((BusResponseCompany a) => new CreateCompanyData(a.Id, a.Name)));
				}
				if (response.Old != null && response.Old.Any())
				{
					await instance3.DeleteAsync(response.Old);
				}
				await StartCompanyStats();
				await StartTotalPrintTimeByWeekdayCompanyStats();
			}
		}
		finally
		{
		}
		// Both flags must be true; with users not yet loaded on the first pass, the printer worker
		// starts from StartUsers instead.
		if (_companiesLoaded && _usersLoaded)
		{
			StartPrintersWorker();
		}
	}

	protected virtual async Task StartCompanyStats()
	{
		using IServiceScope scope = _serviceScopeFactory.CreateScope();
		IMonolithCompanyRepository instance = _serviceForScoped.GetInstance<IMonolithCompanyRepository>(scope.ServiceProvider);
		ICompanyStatRepository instance2 = _serviceForScoped.GetInstance<ICompanyStatRepository>(scope.ServiceProvider);
		ICompanyStatServiceM instance3 = _serviceForScoped.GetInstance<ICompanyStatServiceM>(scope.ServiceProvider);
		RequestResult<IEnumerable<Guid>> companyIds = await instance.ReadAllIdsAsync(_cancellationToken);
		RequestResult<IEnumerable<Guid>> requestResult = await instance2.ReadAllCompanyIdsAsync();
		// A failed read or a null payload on either side leaves the stats untouched.
		if (!companyIds.IsOk() || companyIds.Payload == null || !requestResult.IsOk() || requestResult.Payload == null)
		{
			return;
		}
		// Example: company ids {A,B,C} and stat ids {B,D} give new {A,C} and old {D}.
		List<Guid> list = companyIds.Payload.Except(requestResult.Payload).ToList();
		List<Guid> oldCompanyIds = requestResult.Payload.Except(companyIds.Payload).ToList();
		if (list.Any())
		{
			await instance3.CreateManyAsync(list);
		}
		if (!oldCompanyIds.Any())
		{
			return;
		}
		// Task.WaitAll blocks the thread until every delete finishes, and it rethrows failures
		// wrapped in an AggregateException.
		Task.WaitAll(oldCompanyIds.Select((Guid oldUserId) => instance3.DeleteAsync(oldUserId)).ToArray());
	}

	protected virtual async Task StartTotalPrintTimeByWeekdayCompanyStats()
	{
		try
		{
			using IServiceScope scope = _serviceScopeFactory.CreateScope();
			IMonolithCompanyRepository instance = _serviceForScoped.GetInstance<IMonolithCompanyRepository>(scope.ServiceProvider);
			ITotalPrintTimeByWeekDayCompanyStatRepository totalPrintTimeRepo = _serviceForScoped.GetInstance<ITotalPrintTimeByWeekDayCompanyStatRepository>(scope.ServiceProvider);
			ITotalPrintTimeByWeekDayCompanyStatServiceM totalPrintTimeService = _serviceForScoped.GetInstance<ITotalPrintTimeByWeekDayCompanyStatServiceM>(scope.ServiceProvider);
			RequestResult<IEnumerable<Guid>> companyIds = await instance.ReadAllIdsAsync(_cancellationToken);
			IEnumerable<Guid> companyIds2 = await totalPrintTimeRepo.ReadAllCompanyIdsAsync();
			// This stat repository returns a plain sequence rather than a RequestResult, so only a
			// null result is checked on its side.
			if (!companyIds.IsOk() || companyIds.Payload == null || companyIds2 == null)
			{
				return;
			}
			// Same set difference as in StartCompanyStats, but creates and deletes go through
			// batch calls taking the whole id lists.
			List<Guid> newCompanyIds = companyIds.Payload.Except(companyIds2).ToList();
			List<Guid> oldCompanyIds = companyIds2.Except(companyIds.Payload).ToList();
			if (newCompanyIds.Any())
			{
				await totalPrintTimeService.CreateByIdsAsync(newCompanyIds);
			}
			if (oldCompanyIds.Any())
			{
				await totalPrintTimeService.DeleteByIdsAsync(oldCompanyIds);
			}
		}
		finally
		{
		}
	}

	private void StartPrintersWorker()
	{
		// Creates a new bus worker on each call and overwrites any earlier reference.
		_busWorker = new StabilityWorker(HEART_BEAT, BusWorkerToDo, BusWorkerCheck);
		_busWorker.Start();
	}

	protected virtual async Task StartUsers()
	{
		try
		{
			using IServiceScope serviceScope = _serviceScopeFactory.CreateScope();
			IMonolithUserRepository instance = _serviceForScoped.GetInstance<IMonolithUserRepository>(serviceScope.ServiceProvider);
			IMonolithBusServiceOutput instance2 = _serviceForScoped.GetInstance<IMonolithBusServiceOutput>(serviceScope.ServiceProvider);
			IUserServiceM instance3 = _serviceForScoped.GetInstance<IUserServiceM>(serviceScope.ServiceProvider);
			RequestResult<IEnumerable<Guid>> requestResult = await instance.ReadAllIdsAsync(_cancellationService.CancellationToken);
			if (requestResult.IsOk())
			{
				UserChangesResponse response;
				try
				{
					List<Guid> list = new List<Guid>();
					if (requestResult.Payload != null && requestResult.Payload.Any())
					{
						list.AddRange(requestResult.Payload);
					}
					response = await instance2.ReadUsersChangesAsync(list);
				}
				catch (Exception exception)
				{
					// Unlike the company path, this failure returns without changing _usersLoaded.
					LogManager.GetCurrentClassLogger().Error(exception, "Startup users warm-up failed");
					return;
				}
				if (response.New != null && response.New.Any())
				{
					// Each new bus user is mapped field by field into CreateUserData, with the
					// constant 1 as its last argument.
					await instance3.CreateAsync(response.New.Select((BusResponseUser a) => new CreateUserData(a.Id, a.CompanyId, a.Email, a.FirstName, a.SecondName, 1)));
				}
				if (response.Old != null && response.Old.Any())
				{
					// For removed users, the local records are read and grouped by company, and
					// for each company the first remaining user id that is not being removed is
					// taken.
					List<DeleteUserServiceData> list2 = new List<DeleteUserServiceData>();
					RequestResult<IEnumerable<MonolithUser>> requestResult2 = await instance.ReadByIdsAsync(response.Old, _cancellationService.CancellationToken, isDeep: false);
					if (requestResult2.IsOk() && requestResult2.Payload != null && requestResult2.Payload.Any())
					{
						foreach (IGrouping<Guid, MonolithUser> item in requestResult2.Payload.GroupBy((MonolithUser a) => a.CompanyId))
						{
							RequestResult<IEnumerable<Guid>> requestResult3 = await instance.ReadByCompanyIdAsync(item.Key, _cancellationService.CancellationToken);
							if (requestResult3.IsOk() && requestResult3.Payload != null && requestResult3.Payload.Any())
							{
								// Example: company X has users u1, u2 and u3, and u1 and u2 are
								// old, so the entry is (X, u3); a company left with no other user
								// adds no entry.
								Guid? guid = requestResult3.Payload.Except(item.Select((MonolithUser a) => a.Id)).Cast<Guid?>().FirstOrDefault();
								if (guid == null)
								{
									continue;
								}
								DeleteUserServiceData deleteUserServiceData = new DeleteUserServiceData(item.Key, guid.Value);
								list2.Add(deleteUserServiceData);
							}
						}
					}
					// Called even when the list is empty, for example when the read of old users
					// fails.
					await instance3.DeleteAsync(list2);
				}
				// _usersLoaded becomes true only after cache removal and user stats finish, so an
				// exception from StartUserStats leaves the flag unset.
				await RemoveProjectCacheForFirstUserAsync(serviceScope.ServiceProvider);
				await StartUserStats();
				_usersLoaded = true;
			}
		}
		finally
		{
		}
		if (_companiesLoaded && _usersLoaded)
		{
			StartPrintersWorker();
		}
	}

	private async Task RemoveProjectCacheForFirstUserAsync(IServiceProvider serviceProvider)
	{
		// CompareExchange sets the guard to 1 only if it was 0, so a concurrent or already
		// completed cleanup returns at once.
		if (_projectCacheCleaned || System.Threading.Interlocked.CompareExchange(ref _projectCacheCleanupRunning, 1, 0) != 0)
		{
			return;
		}
		try
		{
			var userServiceM = _serviceForScoped.GetInstance<IUserServiceM>(serviceProvider);
			var projectService = _serviceForScoped.GetInstance<IProjectService>(serviceProvider);
			var firstUserResult = await userServiceM.ReadFirstUserAsync();
			// With no first user the flag stays false, and the next user run tries again.
			if (!firstUserResult.IsOk() || firstUserResult.Payload == null)
			{
				return;
			}

			await projectService.RemoveProjectCacheAsync(firstUserResult.Payload.CompanyId, firstUserResult.Payload.Id);
			_projectCacheCleaned = true;
		}
		catch (Exception ex)
		{
			// Failures are logged as warnings and swallowed, so the user warm-up goes on to the
			// stats step.
			LogManager.GetCurrentClassLogger().Warn(ex, "Startup remove-project-cache failed");
		}
		finally
		{
			// Releases the guard on every path, including the early return.
			System.Threading.Interlocked.Exchange(ref _projectCacheCleanupRunning, 0);
		}
	}

	protected virtual async Task StartUserStats()
	{
		using IServiceScope scope = _serviceScopeFactory.CreateScope();
		IMonolithUserRepository monolithUserRepository = _serviceForScoped.GetInstance<IMonolithUserRepository>(scope.ServiceProvider);
		IUserStatRepository instance = _serviceForScoped.GetInstance<IUserStatRepository>(scope.ServiceProvider);
		IUserStatServiceM instance2 = _serviceForScoped.GetInstance<IUserStatServiceM>(scope.ServiceProvider);
		RequestResult<IEnumerable<Guid>> userIds = await monolithUserRepository.ReadAllIdsAsync(_cancellationToken);
		RequestResult<IEnumerable<Guid>> requestResult = await instance.ReadAllUserIdsAsync();
		if (!userIds.IsOk() || userIds.Payload == null || !requestResult.IsOk() || requestResult.Payload == null)
		{
			return;
		}
		List<Guid> newUserIds = userIds.Payload.Except(requestResult.Payload).ToList();
		List<Guid> oldUserIds = requestResult.Payload.Except(userIds.Payload).ToList();
		if (newUserIds.Any())
		{
			// User records are read again to pair each new id with its CompanyId; a failed read
			// skips creation but still runs the deletes.
			RequestResult<IEnumerable<MonolithUser>?> requestResult2 = await monolithUserRepository.ReadByIdsAsync(newUserIds, _cancellationToken, isDeep: false);
			if (requestResult2.IsOk() && requestResult2.Payload != null)
			{
				IEnumerable<(Guid, Guid)> tuples = from a in requestResult2.Payload
					select (a.Id, a.CompanyId);
				await instance2.CreateManyAsync(tuples);
			}
		}
		if (!oldUserIds.Any())
		{
			return;
		}
		Task.WaitAll(oldUserIds.Select((Guid oldUserId) => instance2.DeleteAsync(oldUserId)).ToArray());
	}

	protected virtual async Task StartPrinters()
	{
		try
		{
			// The scope used for the sync is disposed before StartPrinterStats opens its own.
			using (IServiceScope scope = _serviceScopeFactory.CreateScope())
			{
				await _serviceForScoped.GetInstance<IPrinterServiceM>(scope.ServiceProvider).SyncAllPrintersAsync();
			}
			await StartPrinterStats();
		}
		catch (Exception ex)
		{
			LogManager.GetCurrentClassLogger().Error(ex, "Startup printers warm-up failed");
			_printersLoaded = false;
			return;
		}
		_printersLoaded = true;
	}

	protected virtual async Task StartPrinterStats()
	{
		using IServiceScope scope = _serviceScopeFactory.CreateScope();
		IPrinterRepository printerRepository = _serviceForScoped.GetInstance<IPrinterRepository>(scope.ServiceProvider);
		IPrinterStatRepository printerStatRepository = _serviceForScoped.GetInstance<IPrinterStatRepository>(scope.ServiceProvider);
		IPrinterStatServiceM printerStatService = _serviceForScoped.GetInstance<IPrinterStatServiceM>(scope.ServiceProvider);
		RequestResult<IEnumerable<Guid>> printerIds = await printerRepository.ReadAllIdsAsync(_cancellationToken);
		RequestResult<IEnumerable<Guid>> requestResult = await printerStatRepository.ReadAllPrinterIdsAsync();
		if (!printerIds.IsOk() || printerIds.Payload == null || !requestResult.IsOk() || requestResult.Payload == null)
		{
			return;
		}
		List<Guid> newPrintersId = printerIds.Payload.Except(requestResult.Payload).ToList();
		List<Guid> oldPrinterIds = requestResult.Payload.Except(printerIds.Payload).ToList();
		if (newPrintersId.Any())
		{
			RequestResult<IEnumerable<Printer>?> requestResult2 = await printerRepository.ReadByIdsAsync(newPrintersId, _cancellationToken, isDeep: false);
			// Unlike the user path, a failed read here returns before the deletes, so stale
			// printer stats stay until a later run.
			if (!requestResult2.IsOk() || requestResult2.Payload == null)
			{
				return;
			}
			// Each new stat carries the printer's Id, CompanyId and CreationDate.
			IEnumerable<(Guid, Guid, DateTime)> data = from a in requestResult2.Payload
				select (a.Id, a.CompanyId, a.CreationDate);
			await printerStatService.CreateManyAsync(data);
		}
		if (!oldPrinterIds.Any())
		{
			return;
		}
		Task.WaitAll(oldPrinterIds.Select((Guid oldUserId) => printerStatService.DeleteAsync(oldUserId)).ToArray());
	}

	public async Task StopAsync(CancellationToken cancellationToken)
	{
		// Null-conditional because the bus worker exists only once both identity flags have been
		// true.
		_identityWorker?.ForceStop();
		_busWorker?.ForceStop();
	}

	/// <summary>
	/// String constants that spell the names of the warm-up methods and loaded flags exactly as
	/// declared in this class.
	/// </summary>
	public static class PrivateNames
	{
		public static string StartCompanies => "StartCompanies";

		public static string StartCompanyStats => "StartCompanyStats";

		public static string StartUsers => "StartUsers";

		public static string StartUserStats => "StartUserStats";

		public static string StartPrinters => "StartPrinters";

		public static string StartPrinterStats => "StartPrinterStats";

		public static string _companiesLoaded => "_companiesLoaded";

		public static string _usersLoaded => "_usersLoaded";

		public static string _printersLoaded => "_printersLoaded";
	}
}
