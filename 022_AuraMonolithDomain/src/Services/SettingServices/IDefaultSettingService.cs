/*
 * Declares default-setting setup at three scopes: global, per company, and per user within a
 * company.
 */
namespace Aura.Monolith.Domain.Services.SettingServices;

public interface IDefaultSettingService
{
    Task EnsureDefaultsAsync();

    Task EnsureCompanyDefaultsAsync(Guid companyId);

    Task EnsureUserDefaultsAsync(Guid companyId, Guid userId);
    }
