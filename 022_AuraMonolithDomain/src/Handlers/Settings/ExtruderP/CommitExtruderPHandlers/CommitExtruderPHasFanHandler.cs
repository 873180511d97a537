using Aura.API.Contract.Internal.BaseResponse;
using Aura.Monolith.API.Contract.Requests.Settings.ExtruderP.RequestsCommitExtruderP;
using MediatR;
using Aura.Monolith.Domain.Services.SettingServices;

namespace Aura.Monolith.Domain.Handlers.Settings.ExtruderP.CommitExtruderPHandlers;

/// <summary>
/// Calls ExtruderPService.CommitHasFanAsync for the ExtruderP entry identified by request.Id.
/// Completion maps to BaseResponse(true), and any exception maps to a failed BaseResponse that
/// holds only the exception message.
/// </summary>
public class CommitExtruderPHasFanHandler : IRequestHandler<RequestCommitExtruderPHasFan, BaseResponse>
{
    protected virtual ExtruderPService _extruderPService { get; }
    protected CommitExtruderPHasFanHandler() { }
    public CommitExtruderPHasFanHandler(ExtruderPService extruderPService) => _extruderPService = extruderPService;

    public async Task<BaseResponse> Handle(RequestCommitExtruderPHasFan request, CancellationToken cancellationToken)
    {
        try
        {
            // Only the Id travels to the service; the request supplies no value to commit. The
            // call is awaited, so failures thrown asynchronously are still caught below.
            await _extruderPService.CommitHasFanAsync(request.Id);
            return new BaseResponse(true);
        }
        catch(Exception ex)
        {
            return new(false,ex.Message);
        }
    }
    public static class PrivateNames
    {
        public static string _extruderPService => nameof(_extruderPService);
    }
}
