/*
 * A MediatR request carrying a profile ScopedId and a nullable TreeInterfaceSupportInfillType enum
 * value, answered with a BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using Aura2.Aura.Models.Enums;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileTreeInterfaceSupportInfillType(ScopedId Id, TreeInterfaceSupportInfillType? Value) : IRequest<BaseResponse>;
