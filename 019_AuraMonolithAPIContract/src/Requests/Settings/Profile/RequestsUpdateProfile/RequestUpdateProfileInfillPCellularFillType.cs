/*
 * MediatR request that pairs a ScopedId with a nullable InfillType value and is answered with a
 * BaseResponse; as a record, it compares equal by value.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura2.Aura.Models.Enums;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillPCellularFillType(ScopedId Id, InfillType? Value) : IRequest<BaseResponse>;
