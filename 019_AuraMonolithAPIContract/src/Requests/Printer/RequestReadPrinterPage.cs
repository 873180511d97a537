/*
 * MediatR request for one page of a company's printers, answered with
 * BaseResponse<ResponsePrinters>; unlike the job listings, it holds the paging fields directly
 * instead of in an Outer options object.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Responses;
using MediatR;

namespace Aura.Monolith.API.Contract.Requests.Printer
{
    public class RequestReadPrinterPage : IRequest<BaseResponse<ResponsePrinters>>
    {
        public Guid CompanyId { get; set; }
        public int PageSize { get; set; }
        public int Page { get; set; }
        public PrinterSortBy? SortBy { get; set; }
        public Aura.API.Contract.SortMode? SortMode { get; set; }

        /// <summary>
        /// The parameters put pageSize before page, so positional callers must not swap them;
        /// sortBy and sortMode may be null.
        /// </summary>
        public RequestReadPrinterPage(
            Guid companyId,
            int pageSize,
            int page,
            PrinterSortBy? sortBy,
            Aura.API.Contract.SortMode? sortMode)
        {
            CompanyId = companyId;
            PageSize = pageSize;
            Page = page;
            SortBy = sortBy;
            SortMode = sortMode;
        }
    }
}
