/*
 * Groups a set of job archives with an optional, nullable user id.
 */
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public record UpdateJobArchievesUser(IEnumerable<JobArchieve> JobArchieves, Guid? NewUserId);
