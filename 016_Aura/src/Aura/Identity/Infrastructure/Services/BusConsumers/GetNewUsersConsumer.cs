/*
 * Answers a GetNewUsers request by checking the caller's Exists list against the user store. The
 * repository's "excepts" result goes back as New, mapped to bus records with names and roles, and
 * its "excess" result goes back as Old. A part stays null when its read is not ok or returns
 * nothing, and a reply is still sent.
 */
using Aura.API.Contract.Internal.Identity;
using Aura.Identity.Domain.Entities;
using Aura.Identity.Domain.Repositories;
using MassTransit;

namespace Aura.Identity.Infrastructure.Services.BusConsumers;

public class GetNewUsersConsumer : IConsumer<GetNewUsers>
{
    private readonly IUserRepository _userRepository;

    public GetNewUsersConsumer(IUserRepository userRepository)
    {
        _userRepository = userRepository;
    }

    public async Task Consume(ConsumeContext<GetNewUsers> context)
    {
        var resultExcepts = await _userRepository.ReadExeptsAsync(context.Message.Exists);
        var resultExcess = await _userRepository.ReadExcessAsync(context.Message.Exists);

        var response = new UserChangesResponse(null, null);
        if (resultExcepts.IsOk() && resultExcepts.Payload != null && resultExcepts.Payload.Any())
        {
            // Email is passed with the null-forgiving operator, so stored users are expected to
            // have one. Roles come from UserRolesMessage, the same source the user events use.
            response.New = resultExcepts.Payload.Select(a => new BusResponseUser(a.Id, a.CompanyId, a.Email!)
            {
                FirstName = a.FirstName,
                SecondName = a.SecondName,
                Roles = a.UserRolesMessage(),
            }).ToArray();
        }

        if (resultExcess.IsOk() && resultExcess.Payload != null && resultExcess.Payload.Any())
        {
            response.Old = resultExcess.Payload.ToArray();
        }

        await context.RespondAsync(response);
    }
}
