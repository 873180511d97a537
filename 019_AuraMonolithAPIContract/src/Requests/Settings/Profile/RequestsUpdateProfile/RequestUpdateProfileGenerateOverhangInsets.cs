/*
 * Dispatched through MediatR to get a BaseResponse, this record carries a ScopedId and a Value
 * that is a nullable bool.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileGenerateOverhangInsets(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
