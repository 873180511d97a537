/*
 * Declares MediatR request records that each pair a ScopedId with one nullable value (double, int
 * or FiberInfillType) and expect a BaseResponse in reply. MediatR routes each record to the
 * handler registered for its type; the records share no state and need no call order.
 */
using Aura.API.Contract;
using Aura2.Aura.Models.Enums;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile
{
	/// <summary>
	/// Being positional records, requests with equal Id and Value compare as equal.
	/// </summary>
	public record RequestUpdateProfileInsetXFEW(
		ScopedId Id,
		double? Value) : IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;

	public record RequestUpdateProfileOverhangInsetPSpeed(
		ScopedId Id,
		int? Value) : IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;

	/// <summary>
	/// Value here is the nullable enum from Aura2.Aura.Models.Enums; every other record carries a
	/// number.
	/// </summary>
	public record RequestUpdateProfileInfillFType(
		ScopedId Id,
		FiberInfillType? Value) : IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;

	public record RequestUpdateProfileInfillPCellularFillAngleStep(
		ScopedId Id,
		double? Value) : IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;

	public record RequestUpdateProfileInfillFTetragridFillAngle(
		ScopedId Id,
		int? Value) : IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;

	public record RequestUpdateProfileInfillFCellularExtendIntoPerimeters(
		ScopedId Id,
		double? Value) : IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;

	public record RequestUpdateProfileFiberStartMinSpeed(
		ScopedId Id,
		int? Value) : IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;

	public record RequestUpdateProfileInfillFCellularMinSegmentLength(
		ScopedId Id,
		double? Value) : IRequest<Aura.API.Contract.Internal.BaseResponse.BaseResponse>;
}
