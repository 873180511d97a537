/*
 * A MediatR request pairing a scoped id with a nullable int, answered by a BaseResponse.
 */
using MediatR;
using FluentValidation;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSupportShellLoopsCount(ScopedId Id, int? Value) : IRequest<BaseResponse>;
