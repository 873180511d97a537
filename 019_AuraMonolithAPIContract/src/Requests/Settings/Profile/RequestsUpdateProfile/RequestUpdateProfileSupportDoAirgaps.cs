/*
 * A MediatR request pairing a scoped id with a bool that may also be null.
 */
using MediatR;
using FluentValidation;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.API.Contract;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

public record RequestUpdateProfileSupportDoAirgaps(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
