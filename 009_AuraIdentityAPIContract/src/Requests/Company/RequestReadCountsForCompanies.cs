/*
 * A MediatR request that carries a set of company ids and is answered with a BaseResponse wrapping
 * user counts for those companies.
 */
using System;
using System.Collections.Generic;
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Identity.API.Contract.Responses;
using MediatR;

namespace Aura.Identity.API.Contract.Requests.Company;

public class RequestReadCountsForCompanies : IRequest<BaseResponse<ResponseCompanyUserCounts>>
{
    public IEnumerable<Guid> Ids { get; set; }

    public RequestReadCountsForCompanies(IEnumerable<Guid> ids)
    {
        // The sequence is stored as given, so a lazy sequence is enumerated only when the handler
        // reads it.
        this.Ids = ids;
    }
}
