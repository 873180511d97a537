/*
 * Handles the UserDeleted bus message by packing the deleted user's id together with the message's
 * NewUserId into DeleteUserServiceData and awaiting the user service's delete call.
 */
using System.Threading.Tasks;
using Aura.API.Contract.Internal.Identity;
using Aura.Monolith.Domain.Services.Entities;
using MassTransit;

namespace Aura.Monolith.Domain.BusConsumers.User;

public class UserDeletedConsumer : IConsumer<UserDeleted>
{
    private readonly IUserServiceM _userService;

    public UserDeletedConsumer(IUserServiceM userService)
    {
        _userService = userService;
    }

    public async Task Consume(ConsumeContext<UserDeleted> context)
    {
        var deleteUserData = new DeleteUserServiceData(context.Message.Id, context.Message.NewUserId);
        await _userService.DeleteAsync(deleteUserData);
    }
}
