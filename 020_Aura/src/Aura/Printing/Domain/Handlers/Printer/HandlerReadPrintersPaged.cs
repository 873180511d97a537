/*
 * Reads one page of a company's printers, sorted as the request asks, and maps them to the
 * response contract. Failures are caught, logged to the console and turned into a failed response.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Printer;
using Aura.Monolith.API.Contract.Responses;
using Aura.Printing.Domain.Configurations;
using Aura.Printing.Domain.Mappers;
using Aura.Printing.Domain.Repositories;
using Aura.Util;
using MediatR;

namespace Aura.Printing.Domain.Handlers.Printer;

public class HandlerReadPrintersPaged : IRequestHandler<RequestReadPrinterPage, BaseResponse<ResponsePrinters>>
{
    private readonly IPrinterRepository _printerRepository;
    private readonly IPrinterMapper _printerMapper;
    private readonly ICancellationService _cancellationService;

    public HandlerReadPrintersPaged(IPrinterRepository printerRepository, IPrinterMapper printerMapper, ICancellationService cancellationService)
    {
        _printerRepository = printerRepository;
        _printerMapper = printerMapper;
        _cancellationService = cancellationService;
    }

    public async Task<BaseResponse<ResponsePrinters>> Handle(RequestReadPrinterPage request, CancellationToken cancellationToken)
    {
        try
        {


            // Unlike the sibling printer handlers, this call uses the token MediatR passes to
            // Handle; sort mode, sort field, page and page size all go straight to the repository.
            IEnumerable<Entities.Printer> rr = await _printerRepository
                .ReadByCompanyIdPagedAsync(request.CompanyId, request.SortMode, request.SortBy, request.Page, 
                request.PageSize, cancellationToken);
            return new BaseResponse<ResponsePrinters>(true, new(rr.Select(a => _printerMapper.Map(a))));
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Read printers paged failed: {ex.Message}");
            // The failed response carries no message, so the error text reaches only the console
            // output.
            return new BaseResponse<ResponsePrinters>(false, null);
        }
    }
}
