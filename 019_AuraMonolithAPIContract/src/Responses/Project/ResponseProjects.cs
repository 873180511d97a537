/*
 * Wraps a company id and its project summaries; Projects has no setter, so only the constructor
 * fills it.
 */
namespace Aura.Monolith.API.Contract.Responses.Project;

public class ResponseProjects
{
    public Guid CompanyId { get; init; }
    
    public IEnumerable<ResponseProject> Projects { get; }

    public ResponseProjects(Guid companyId, IEnumerable<ResponseProject> projects)
    {
        CompanyId = companyId;
        Projects = projects;
    }
}
