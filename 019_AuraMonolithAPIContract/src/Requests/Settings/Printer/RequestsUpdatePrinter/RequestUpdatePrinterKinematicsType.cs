/*
 * MediatR request carrying a ScopedId and a nullable KinematicsType enum, so Value may be absent;
 * replies with BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura2.Aura.Models.Enums;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Printer.RequestsUpdatePrinter;

public record RequestUpdatePrinterKinematicsType
(
    ScopedId Id,
    KinematicsType? Value
) : IRequest<BaseResponse>;
