/*
 * MediatR request keyed by company and user ids that yields a BaseResponse of SlotDTOs.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Settings;
using MediatR;


namespace Aura.Monolith.API.Contract.Requests.Settings.Slot;

/// <summary>
/// The company id comes first here, while the profile request takes the user id first, so check
/// argument order when constructing it.
/// </summary>
public record RequestReadAllSlots(Guid CompanyId, Guid UserId) : IRequest<BaseResponse<SlotDTOs>>;
