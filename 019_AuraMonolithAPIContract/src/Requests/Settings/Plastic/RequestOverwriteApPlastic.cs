/*
 * MediatR request answered by a BaseResponse wrapping ExportPlasticResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic;

/// <summary>
/// TargetApPlasticId is nullable, but SourcePlasticId and ExportPath are not.
/// </summary>
public record RequestOverwriteApPlastic(ScopedId SourcePlasticId, ScopedId? TargetApPlasticId, string ExportPath) : IRequest<BaseResponse<ExportPlasticResponse>>;
