using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Models.Limits;
using MediatR;
using Aura.Monolith.API.Contract.Responses;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite;

/// <summary>
/// Copies all BApp settings to the product settings for a list of BApps.
/// </summary>
/// <param name="Id">The scoped ID of the root settings node. The descendant nodes will be sampled.</param>
public record RequestFixChangesComposite(ScopedId Id) : IRequest<BaseResponse>;

/// <summary>
/// Gets the composite limits.
/// </summary>
public record RequestGetCompositeLimits() : IRequest<BaseResponse<CompositeLimits>>;

/// <summary>
/// Imports a product's settings.
/// </summary>
/// <param name="CompanyId">The ID of the company for which the file was exported.</param>
/// <param name="UserId">The ID of the user that wants to import the composite and has the appropriate role for the company.</param>
/// <param name="FilePath">The path to the file to be imported with the .json extension.</param>
/// <param name="Overwrite">Whether to overwrite the contents of an existing Composite.</param>
public record RequestImportComposite(Guid CompanyId, Guid UserId, string FilePath, bool Overwrite) : 
    IRequest<BaseResponse<ImportCompositeResponse>>;

/// <summary>
/// Imports access profiles composite.
/// </summary>
/// <param name="CompanyId">The ID of the company for which the file was exported.</param>
/// <param name="UserId">The ID of the user that wants to import the composite and has the appropriate role for the company.</param>
/// <param name="FilePath">The path to the file to be imported with the .json extension.</param>
public record RequestImportCompositeAp(Guid CompanyId, Guid UserId, string FilePath) : 
    IRequest<BaseResponse<ImportCompositeResponse>>;

/// <summary>
/// Overwrites an access profile composite with a source composite.
/// </summary>
/// <param name="SourceCompositeId">The scoped ID of the source composite.</param>
/// <param name="TargetApCompositeId">The scoped ID of the access profile composite to overwrite.</param>
/// <param name="ExportPath">The export path.</param>
public record RequestOverwriteApComposite(ScopedId SourceCompositeId, ScopedId? TargetApCompositeId, string ExportPath) : 
    IRequest<BaseResponse<ExportCompositeResponse>>;

/// <summary>
/// Reads Compositees.
/// </summary>
/// <param name="CompanyId">The ID of the company for which to read the compositees.</param>
/// <param name="UserId">The ID of the user that wants to read the compositees and has the appropriate role for the company.</param>
public record RequestReadAllComposites(Guid CompanyId, Guid UserId) : IRequest<BaseResponse<CompositeDTOs>>;

/// <summary>
/// Resets the settings of a composite identified by scoped ID to the levels and samples of the individual BApps.
/// </summary>
/// <param name="Id">The scoped ID of the root settings node. The descendant nodes will be sampled.</param>
public record RequestResetChangesComposite(ScopedId Id) : IRequest<BaseResponse>;

/// <summary>
/// Changes a Composite.
/// </summary>
/// <param name="Composite">The changed composite.</param>
public record RequestUpdateComposite(CompositeDTO Composite) : IRequest<BaseResponse>;
