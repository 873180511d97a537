/*
 * Updates a project's slicing time and print mode through the scoped MonolithDbContext and reports
 * the outcome as a RequestResult instead of throwing.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aura.GUI.Web.Domain.Repositories;
using Aura.GUI.Web.Infrastructure.Data;
using Aura.Util;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Aura.GUI.Web.Infrastructure.Repositories;

public class ProjectRepository : IProjectRepository
{
    private readonly MonolithDbContext _monolithDbContext;

    public ProjectRepository(MonolithDbContext monolithDbContext)
    {
        _monolithDbContext = monolithDbContext;
    }

    public async Task<RequestResult<bool>> UpdateLastSlicingDateTimeAsync(Guid projectId, string printMode,
        DateTime lastSlicingDateTime, CancellationToken cancellationToken)
    {
        var result = new RequestResult<bool>(DbRequestStatus.OK, true);
        try
        {
            // The project is loaded as a tracked entity, so SaveChangesAsync writes the two
            // changes below; the date is stored through the UTC text converter.
            var project = await _monolithDbContext.Projects.FirstOrDefaultAsync(p => p.Id == projectId, cancellationToken);

            if (project != null)
            {
                project.SetLastSlicingDateTime(lastSlicingDateTime);
                project.PrintMode = printMode;
                await _monolithDbContext.SaveChangesAsync(cancellationToken);
            }
            else
            {
                // A missing project is not treated as an exception: the result is
                // OPERATION_STOPPED with false, and nothing is saved.
                result = new RequestResult<bool>(DbRequestStatus.OPERATION_STOPPED, false, $"Project with the {projectId} doesn't exists.");
            }
        }
        catch (Exception e)
        {
            // Every exception, including cancellation through the token, becomes FAIL with the
            // exception message.
            result = new RequestResult<bool>(DbRequestStatus.FAIL, false, e.Message);
        }

        return result;
    }
}
