/*
 * Handles the UserCreated bus message by creating the local user from its id, company id, email,
 * names and role level, then ensuring default settings for that user. Both steps are awaited in
 * order, so defaults are only set up after creation returns.
 */
using System.Threading.Tasks;
using Aura.API.Contract.Internal.Identity;
using Aura.Monolith.Domain.Services.Entities;
using Aura.Monolith.Domain.Services.SettingServices;
using MassTransit;

namespace Aura.Monolith.Domain.BusConsumers.User;

public class UserCreatedConsumer : IConsumer<UserCreated>
{
    private readonly IUserServiceM _userService;
    private readonly IDefaultSettingService _defaultSettingService;

    public UserCreatedConsumer(IUserServiceM userService, IDefaultSettingService defaultSettingService)
    {
        _userService = userService;
        _defaultSettingService = defaultSettingService;
    }

    public async Task Consume(ConsumeContext<UserCreated> context)
    {
        var createUserData = new CreateUserData(context.Message.Id, context.Message.CompanyId, context.Message.Email,
            context.Message.FirstName, context.Message.SecondName, context.Message.RoleLevel);
        await _userService.CreateAsync(createUserData);
        // Defaults are keyed by both the company id and the user id taken from the message.
        await _defaultSettingService.EnsureUserDefaultsAsync(context.Message.CompanyId, context.Message.Id);
    }
}
