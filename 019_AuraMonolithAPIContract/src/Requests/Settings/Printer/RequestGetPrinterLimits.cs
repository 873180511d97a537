/*
 * Parameterless MediatR request; its handler replies with PrinterLimits wrapped in BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using Aura.Models.Limits;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer;

public record RequestGetPrinterLimits : IRequest<BaseResponse<PrinterLimits>>;
