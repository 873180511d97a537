/*
 * Paging body scoped to a company: CompanyId plus the shared RequestReadMoreJobs paging and sort
 * options in Outer. RequestReadMoreForCompanyInner wraps it for dispatch.
 */
using System.Text.Json.Serialization;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Job
{
    public class RequestReadMoreForCompany
    {
        public Guid CompanyId { get; }
        public RequestReadMoreJobs Outer { get; }

        [JsonConstructor]
        public RequestReadMoreForCompany(Guid companyId, RequestReadMoreJobs outer)
        {
            CompanyId = companyId;
            Outer = outer;
        }
    }
}
