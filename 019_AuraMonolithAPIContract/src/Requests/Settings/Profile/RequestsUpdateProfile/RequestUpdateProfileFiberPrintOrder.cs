/*
 * A MediatR request carrying a ScopedId and a nullable FiberPrintOrder enum value, answered with a
 * BaseResponse, so Value may be null.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura2.Aura.Models.Enums;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileFiberPrintOrder(ScopedId Id, FiberPrintOrder? Value)
  : IRequest<BaseResponse> { };
