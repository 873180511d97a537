/*
 * MediatR request that sets the machine id in one user's settings for a company, answered with a
 * plain BaseResponse; the user, company and machine ids are fixed at construction.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.User;

public class RequestUpdateUserSettingMachineByUserId : IRequest<BaseResponse>
{
    public Guid UserId { get; }
    
    public Guid CompanyId { get; }
    
    public Guid MachineId { get; }

    public RequestUpdateUserSettingMachineByUserId(
        Guid userId,
        Guid companyId,
        Guid machineId)
    {
        UserId = userId;
        CompanyId = companyId;
        MachineId = machineId;
    }
}
