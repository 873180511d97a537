/*
 * Bundles what creating a source needs: the company and user ids, two uploaded files, an optional
 * group id and two extension strings.
 */
using Microsoft.AspNetCore.Http;

namespace Aura.Printing.Domain.Services.Entities;

public record CreateSourceData(Guid CompanyId, Guid UserId, IFormFile ContentCode, IFormFile ContentProject, Guid? GroupId, string GCodeExtension, string AuProjExtension);
