/*
 * Holds the data for a create call: a parent ScopedId plus company and user ids; it is not a
 * MediatR request itself.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.ComponentModel.DataAnnotations;

namespace Aura.Monolith.API.Contract.Requests.Settings.ExtruderC
{
    public record RequestCreateExtruderC(ScopedId ParentId,Guid CompanyId, Guid UserId);
}
