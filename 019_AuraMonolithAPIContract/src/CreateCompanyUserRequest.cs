/*
 * A MediatR request carrying the details for creating a user within a company; its handler answers
 * with a BaseResponse wrapping a CreateMonolithUserResponse.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses.Project;
using MediatR;

namespace
    Aura.Monolith.API.Contract.Requests.Project;

public class CreateCompanyUserRequest(
    string Email,
    string FirstName,
    string SecondName,
    string CompanyName,
    string CompanyId,
    string UserId)
    : IRequest<BaseResponse<CreateMonolithUserResponse>>
{
    /// <summary>
    /// Each lower-case property copies its constructor parameter once and has only a getter, so
    /// values are fixed after construction; none are checked for null or empty.
    /// </summary>
    public string companyName { get; } = CompanyName;
    public string userId { get; } = UserId;
    public string email { get; } = Email;
    public string firstName { get; } = FirstName;
    public string secondName { get; } = SecondName;
    public string companyId { get; } = CompanyId;
}
