/*
 * A MediatR request answered with a BaseResponse of ResponseCompany, pairing the update body with
 * a required company id that cannot be changed after construction.
 */
using System;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using MediatR;

namespace Aura.Identity.API.Contract.Requests.Company;

public class RequestUpdateCompanyInner : IRequest<BaseResponse<ResponseCompany>>
{
    public RequestUpdateCompany Outer { get; }
    /// <summary>
    /// Not nullable, unlike the optional CompanyId in the update body; the two are stored
    /// separately.
    /// </summary>
    public Guid CompanyId { get; }

    public RequestUpdateCompanyInner(RequestUpdateCompany outer, Guid companyId)
    {
        Outer = outer;
        CompanyId = companyId;
    }
}
