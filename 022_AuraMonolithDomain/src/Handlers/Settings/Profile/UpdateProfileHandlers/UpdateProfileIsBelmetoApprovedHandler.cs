using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.Profile.RequestsUpdateProfile;
using MediatR;

namespace Aura.Monolith.Domain.Handlers.Settings.Profile.UpdateProfileHandlers;

/// <summary>
/// Answers a request to set the IsBelmetoApproved flag of a Profile. The flag is init-only on the
/// profile model and ProfileService has no method that sets it: it is given when a profile is
/// created, copied or imported (imports always clear it), so the request is refused.
/// </summary>
public class UpdateProfileIsBelmetoApprovedHandler : IRequestHandler<RequestUpdateProfileIsBelmetoApproved, BaseResponse>
{
    public Task<BaseResponse> Handle(RequestUpdateProfileIsBelmetoApproved request, CancellationToken cancellationToken) =>
        Task.FromResult(new BaseResponse(false, "IsBelmetoApproved is set only when a profile is created, copied or imported"));
}
