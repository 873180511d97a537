/*
 * Handles the UserUpdated bus message by copying the same fields the create handler uses (id,
 * company id, email, both names, role level) into UpdateUserData and awaiting the update; default
 * settings are left alone.
 */
using System.Threading.Tasks;
using Aura.API.Contract.Internal.Identity;
using Aura.Monolith.Domain.Services.Entities;
using MassTransit;

namespace Aura.Monolith.Domain.BusConsumers.User;

public class UserUpdatedConsumer : IConsumer<UserUpdated>
{
    private readonly IUserServiceM _userService;

    public UserUpdatedConsumer(IUserServiceM userServiceM)
    {
        _userService = userServiceM;
    }

    public async Task Consume(ConsumeContext<UserUpdated> context)
    {
        var updateUserData = new UpdateUserData(context.Message.Id, context.Message.CompanyId, context.Message.Email,
            context.Message.FirstName, context.Message.SecondName, context.Message.RoleLevel);
        await _userService.UpdateAsync(updateUserData);
    }
}
