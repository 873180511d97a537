/*
 * Defines a MediatR request pairing a ScopedId with an optional double, answered by a
 * BaseResponse.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;

/// <summary>
/// The positional parameters become init-only properties, so Id and Value are fixed once the record
/// is built.
/// </summary>
public record RequestUpdateProfileSupportInterfaceExtrusionMultrP(ScopedId Id, double? Value) : IRequest<BaseResponse>;
