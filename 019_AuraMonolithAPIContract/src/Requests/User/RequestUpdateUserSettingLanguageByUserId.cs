/*
 * MediatR request that sets the default language in one user's settings for a company, answered
 * with a plain BaseResponse; the language string is stored without any check here.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestUpdateUserSettingLanguageByUserId : IRequest<BaseResponse>
{
    public Guid UserId { get; }
    
    public Guid CompanyId { get; }
    
    public string DefaultLanguage { get; }

    public RequestUpdateUserSettingLanguageByUserId(
        Guid userId,
        Guid companyId,
        string defaultLanguage)
    {
        UserId = userId;
        CompanyId = companyId;
        DefaultLanguage = defaultLanguage;
    }
}
