/*
 * Declares one MediatR request record per plastic setting to commit, each carrying only a ScopedId
 * and answered with a BaseResponse. MediatR routes a request to the handler for its exact type, so
 * the record type alone picks which setting is committed.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;

using Aura.Models;

using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Plastic.RequestsCommitPlastic;

/// <summary>
/// Records compare by value, so two requests are equal whenever their Id values compare equal.
/// </summary>
public record RequestCommitPlasticPlasticType(ScopedId Id) : IRequest<BaseResponse>;


public record RequestCommitPlasticManufacturer(ScopedId Id) : IRequest<BaseResponse>;


public record RequestCommitPlasticRetractionLengthOnToolChange(ScopedId Id) : IRequest<BaseResponse>;


public record RequestCommitPlasticEnablePrintCooling(ScopedId Id) : IRequest<BaseResponse>;


public record RequestCommitPlasticDensity(ScopedId Id) : IRequest<BaseResponse>;


public record RequestCommitPlasticChamberTemperature(ScopedId Id) : IRequest<BaseResponse>;


public record RequestCommitPlasticTemperatureWait(ScopedId Id) : IRequest<BaseResponse>;


public record RequestCommitPlasticRetractionLengthOnTravel(ScopedId Id) : IRequest<BaseResponse>;


public record RequestCommitPlasticWipeNozzleLength(ScopedId Id) : IRequest<BaseResponse>;


public record RequestCommitPlasticRegularFanSpeed(ScopedId Id) : IRequest<BaseResponse>;


/// <summary>
/// Same shape as the records above, so only the type name tells it apart.
/// </summary>
public record RequestCommitPlasticExtraLengthP(ScopedId Id) : IRequest<BaseResponse>;
