/*
 * Declares template lookups: all templates, a company and user's template entities, one template
 * per printer id, and the operate mode list. Only GetProjectTemplateEntitys is asynchronous.
 */
using Aura.Models.Entities.Project;
using Aura.Monolith.Domain.Entities;
using Aura.Util;
using System.Collections.Generic;

namespace Aura.Monolith.Domain.Services;

public interface IProjectTemplateService
{
    IEnumerable<ProjectTemplate> GetProjectTemplates();
    Task<IEnumerable<ProjectTemplate>> GetProjectTemplateEntitys(Guid companyId,Guid userId);
    ProjectTemplate GetProjectTemplate(Guid printerId);
    IEnumerable<OperateMode> GetOperateModeLists();

    //通过数据库创建，并保存至数据库
    ProjectTemplate GetProjectTemplateByUserAndCompanyId(Guid printerId, Guid userId, Guid companyId);
}
