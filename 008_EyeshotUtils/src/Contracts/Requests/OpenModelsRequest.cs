/*
 * Carries a request to load model files for a given project and company through MediatR, whose
 * handler returns an OpenModelsResponse; CurrentAccuracy 0 means low and 1 medium tessellation
 * detail, while any other value means high.
 */
using Eyeshot.Utils.Contracts.Responses;
using MediatR;
using Newtonsoft.Json;

namespace Eyeshot.Utils.Contracts.Requests;

public class OpenModelsRequest : IRequest<OpenModelsResponse>
{
    [JsonConstructor]
    public OpenModelsRequest(Guid projectId, Guid companyId, string[] filePaths, int currentAccuracy)
    {
        ProjectId = projectId;
        CompanyId = companyId;
        FilePaths = filePaths;
        CurrentAccuracy = currentAccuracy;
    }
    
    public Guid ProjectId { get; }
    public Guid CompanyId { get; }
    public string[] FilePaths { get; }
    public int CurrentAccuracy { get; }
}
