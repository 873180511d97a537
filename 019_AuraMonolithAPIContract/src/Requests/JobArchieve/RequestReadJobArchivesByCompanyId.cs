/*
 * Archive listing body for one company: CompanyId plus RequestReadMoreJobArchieves paging options
 * in Outer. It lacks IRequest and is wrapped by RequestReadJobArchivesByCompanyIdInner.
 */
using Aura.API.Contract.Internal.BaseResponse;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.Monolith.API.Contract.Requests.JobArchieve
{
    public class RequestReadJobArchivesByCompanyId
    {
        public Guid CompanyId { get; set; }
        public RequestReadMoreJobArchieves Outer { get; }

        public RequestReadJobArchivesByCompanyId(
            Guid companyId,
            RequestReadMoreJobArchieves outer)
        {
            CompanyId = companyId;
            Outer = outer;
        }
    }
}
