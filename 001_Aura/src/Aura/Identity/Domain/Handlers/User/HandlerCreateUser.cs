using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract;
using Aura.Identity.API.Contract.Responses;
using Aura.Identity.Domain.Mappers;
using Aura.Identity.Domain.Repositories;
using Aura.Identity.Domain.Services;
using Aura.Monolith.API.Contract.Requests.User;
using MediatR;

namespace Aura.Identity.Domain.Handlers.User;

/// <summary>
/// Local sign-up in the identity store: a new company with the user as its admin and billing
/// account owner, as the cloud sign-up makes one.
/// </summary>
public class HandlerCreateUser(IUserRepository userRepository, ICompanyServiceI companyService,
    IUserServiceI userService, IMapper mapper) : IRequestHandler<RequestCreateUserInner, BaseResponse<ResponseUser>>
{
    private static readonly string[] Roles = ["CompanyAdmin", "BillingAccountOwner", "BillingAccountAdmin"];

    public async Task<BaseResponse<ResponseUser>> Handle(RequestCreateUserInner request, CancellationToken cancellationToken)
    {
        var outer = request.RequestOuter;
        var existing = await userRepository.ReadByEmailAsync(outer.Email);
        if (existing.IsOk())
        {
            return new BaseResponse<ResponseUser>(false, null, Identity_Errors.HasSameEmailUser);
        }

        // China (35) is also the country the cloud sign-up sends when none is given.
        var company = await companyService.CreateAsync(new CreateCompanyData(outer.Email, null, Countries.China, "", outer.Email));
        if (!company.IsOk())
        {
            return new BaseResponse<ResponseUser>(false, null, company.AdditionalMessage);
        }

        var user = await userService.CreateAsync(new CreateUserData(outer.Email, outer.Password, Roles,
            outer.FirstName, outer.SecondName, company.Payload, outer.RoleLevel ?? 1));
        if (!user.IsOk())
        {
            await companyService.DeleteAsync(company.Payload.Id);
            return new BaseResponse<ResponseUser>(false, null, user.AdditionalMessage);
        }

        return new BaseResponse<ResponseUser>(true, mapper.Map(user.Payload));
    }
}
