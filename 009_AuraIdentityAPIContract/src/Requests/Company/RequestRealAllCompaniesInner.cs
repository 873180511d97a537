/*
 * A MediatR request that wraps the public RequestReadMoreCompanies paging options and is answered
 * with a BaseResponse of ResponseCompanies.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using MediatR;

namespace Aura.Identity.API.Contract.Requests.Company;

public class RequestRealAllCompaniesInner : IRequest<BaseResponse<ResponseCompanies>>
{
    public RequestReadMoreCompanies Outer { get; set; }
    /// <summary>
    /// A caller-chosen flag passed to the handler alongside the paging options.
    /// </summary>
    public bool NeedFields { get; set; }

    public RequestRealAllCompaniesInner(RequestReadMoreCompanies outer, bool needFields)
    {
        Outer = outer;
        NeedFields = needFields;
    }
}
