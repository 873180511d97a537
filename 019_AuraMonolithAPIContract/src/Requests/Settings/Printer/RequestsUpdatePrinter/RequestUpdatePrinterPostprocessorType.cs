/*
 * Single-field update shaped like the heat-up speed request, but Value is a nullable
 * PostprocessorType enum.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura2.Aura.Models.Enums;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterPostprocessorType(ScopedId Id, PostprocessorType? Value) : IRequest<BaseResponse>;
