/*
 * Record sent through MediatR holding a ScopedId and nullable double, expecting BaseResponse back.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileInfillFSolidExtendIntoPerimeters(ScopedId Id, double? Value) : IRequest<BaseResponse>;
