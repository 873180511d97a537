/*
 * Subset of UserSetting fields, without Id, plastic, composite, language or keys.
 */
using System;

namespace Aura.Printing.Domain.Entities;

public record UserSettingData(Guid UserId, Guid CompanyId, int OperateMode, int IsGuide, Guid? MachineId);
