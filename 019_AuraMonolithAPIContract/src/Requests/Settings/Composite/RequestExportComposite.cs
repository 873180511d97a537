/*
 * MediatR request pairing an export path string with a CompositeDTO; its reply wraps an
 * ExportCompositeResponse in BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Composite;

public record RequestExportComposite(string ExportPath, CompositeDTO Composite) : IRequest<BaseResponse<ExportCompositeResponse>>;
