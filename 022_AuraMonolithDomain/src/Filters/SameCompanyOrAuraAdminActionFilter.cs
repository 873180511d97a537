/*
 * Guards controller actions: a request passes only when the entity whose id sits in a named
 * request property belongs to the caller's company, or the caller is an AuraAdmin, and one further
 * check then holds. That check is an admin role, ownership of the entity by the caller, or an
 * action name that starts with an allowlisted prefix. Subclasses supply the lookup of an entity's
 * company and user, and SameCompanyProjectAttribute wires in a project-repository lookup through
 * TypeFilterAttribute. When no check lets the request through, the filter returns 400, except for
 * a missing property, which gives 500.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Claims;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;

#endregion

namespace Aura.Monolith.Domain.Filters
{
	public abstract class SameCompanyOrAuraAdminActionFilter : IAsyncActionFilter
	{
		public static readonly string[] ActionNamePrefixesAllowlist = { "Create", "Read", "Get", "List", "Open" };

		public required string FieldName { get; init; }

		public async Task OnActionExecutionAsync(ActionExecutingContext context, ActionExecutionDelegate next)
		{
			ClaimsPrincipal? principal = context.HttpContext.User;

			Claim? companyClaim = principal.FindFirst("Company");

			if (companyClaim is not null)
			{
				// The action must take an argument named "request"; the dictionary indexer throws
				// when that key is absent.
				object? requestObject = context.ActionArguments["request"];
				System.Type requestType = requestObject!.GetType();
				PropertyInfo? requestProperty = requestType.GetProperty(FieldName);

				if (requestProperty is null)
				{
					System.Console.WriteLine($"Property \"${FieldName}\" is not found on request type \"${requestType.FullName}\"");

					context.Result = new StatusCodeResult(StatusCodes.Status500InternalServerError);

					return;
				}

				object? requestValue = requestProperty.GetValue(requestObject);

				// A null value passes only when the property's type is Nullable<T>; a null
				// reference-typed property falls through to 400.
				if (requestValue is null)
				{
					if (System.Nullable.GetUnderlyingType(requestProperty.PropertyType) is not null)
					{
						await next();

						return;
					}
				}
				else
				{
					(System.Guid? entityCompanyId, System.Guid? entityUserId) = await GetEntityCompanyAndUserAsync(new System.Guid(requestValue.ToString()!));

					// A null company, as when the lookup finds no entity, always ends in 400;
					// AuraAdmin skips only the company match.
					if (entityCompanyId is not null && (principal.IsInRole("AuraAdmin") || entityCompanyId == new System.Guid(companyClaim.Value)))
					{
						if (principal.IsInRole("CompanyAdmin") || principal.IsInRole("AuraAdmin"))
						{
							await next();

							return;
						}

						Claim? userClaim = principal.FindFirst(ClaimTypes.NameIdentifier);

						// A caller whose NameIdentifier equals the entity's recorded user passes
						// even without an admin role.
						if (userClaim is not null && entityUserId is not null && entityUserId == new System.Guid(userClaim.Value))
						{
							await next();

							return;
						}

						string? actionName = (context.ActionDescriptor as ControllerActionDescriptor)?.ActionName;

						// Prefixes match case-insensitively, so "GetProject" or "listParts" pass
						// while "UpdateProject" does not.
						if (actionName is not null && ActionNamePrefixesAllowlist.Any(s => actionName.StartsWith(s, System.StringComparison.InvariantCultureIgnoreCase)))
						{
							await next();

							return;
						}
					}
				}
			}

			// Reached when the principal has no Company claim or when every check above fails.
			context.Result = new BadRequestResult();
		}

		public abstract Task<(System.Guid? CompanyId, System.Guid? UserId)> GetEntityCompanyAndUserAsync(System.Guid entityId);
	}

	public class SameCompanyProjectAttribute : TypeFilterAttribute
	{
		#region Instance Members

		/// <summary>
		/// The string array is wrapped as one object so it binds to the implementation's string[]
		/// parameter; the repository and cancellation service come from dependency injection.
		/// </summary>
		public SameCompanyProjectAttribute(params string[] args) : base(typeof(SameCompanyProjectAttributeImpl)) => Arguments = new object[] { args };

		#endregion

		#region Nested Types

		private sealed class SameCompanyProjectAttributeImpl : SameCompanyOrAuraAdminActionFilter
		{
			#region Instance Members

			public SameCompanyProjectAttributeImpl(string[] args, Repositories.IProjectRepository projectRepository,
				Util.ICancellationService cancellationService)
			{
				// Only the first attribute argument is used, and an attribute applied with no
				// arguments makes this index throw.
				FieldName = args[0];
				_projectRepository = projectRepository;
				_cancellationService = cancellationService;
			}

			#endregion

			#region Fields

			private readonly Repositories.IProjectRepository _projectRepository;
			private readonly Util.ICancellationService _cancellationService;

			#endregion

			#region Overriden

			public override async Task<(System.Guid? CompanyId, System.Guid? UserId)> GetEntityCompanyAndUserAsync(System.Guid entityId)
			{
				Util.RequestResult<Entities.Project> projectResult = await _projectRepository.ReadAsync(entityId, _cancellationService.CancellationToken);

				// A missing project yields (null, null), which the base filter turns into 400.
				return (projectResult.Payload?.CompanyId, projectResult.Payload?.UserId);
			}

			#endregion
		}

		#endregion
	}
}
