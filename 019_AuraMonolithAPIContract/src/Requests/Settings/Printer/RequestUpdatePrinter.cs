/*
 * Request carrying a whole PrinterDTO; its handler answers with plain, non-generic BaseResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer;

public record RequestUpdatePrinter(PrinterDTO Printer) : IRequest<BaseResponse>;
