/*
 * Request carrying a single ScopedId; its handler answers with plain, non-generic BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer;

public record RequestResetChangesPrinter(ScopedId Id) : IRequest<BaseResponse>;
