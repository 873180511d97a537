/*
 * MediatR request pairing a ScopedId with a nullable SupportInfillType from
 * Aura2.Aura.Models.Enums; its handler returns a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

using Aura2.Aura.Models.Enums;

using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSupportFillType(ScopedId Id, SupportInfillType? Value) : IRequest<BaseResponse>;
