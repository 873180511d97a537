/*
 * MediatR request carrying a scoped id and a nullable bool, so null is a third state beside true
 * and false.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsUpdatePlastic;

public record RequestUpdatePlasticEnableSlowDownAtShortPrintTimeLayer(ScopedId Id, bool? Value) : IRequest<BaseResponse>;
