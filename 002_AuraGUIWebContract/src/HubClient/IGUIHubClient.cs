/*
 * Declares the calls a hub can make on a GUI client: generation and part-loading progress share
 * ResponseGenerationProgress, while project downloads and uploads have their own types.
 */
using Aura.GUI.Web.Contract.Responses.Project;
using Aura.GUI.Web.Contract.Responses.Slicing;
using Aura.Util.Hubs;

namespace Aura.GUI.Web.Contract.HubClient;

public interface IGUIHubClient : IHubClient
{
    Task ReceiveGenerationProgress(ResponseGenerationProgress response);

    Task LoadPartsProgress(ResponseGenerationProgress response);

    Task ReceiveDownloadProjectProgress(ResponseDownloadProgress downloadProgress);

    Task ReceiveUploadProjectProgress(ResponseUploadProgress uploadProgress);
}
