/*
 * Handles the UserDisconnected bus message by passing only its UserId to the user service's
 * disconnect call, awaiting it before the consume completes.
 */
using System.Threading.Tasks;
using Aura.API.Contract.Internal.Identity;
using Aura.Monolith.Domain.Services.Entities;
using MassTransit;

namespace Aura.Monolith.Domain.BusConsumers.User;

public class UserDisconnectedConsumer : IConsumer<UserDisconnected>
{
    private readonly IUserServiceM _userService;

    public UserDisconnectedConsumer(IUserServiceM userService)
    {
        _userService = userService;
    }

    public async Task Consume(ConsumeContext<UserDisconnected> context)
    {
        await _userService.DisconnectUserAsync(context.Message.UserId);
    }
}
