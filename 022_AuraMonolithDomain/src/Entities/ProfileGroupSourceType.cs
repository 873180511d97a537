/*
 * Profile group source kinds; the default zero value is ManualCreate.
 */
namespace Aura.Monolith.Domain.Entities;

public enum ProfileGroupSourceType
{
    ManualCreate,
    TempProjectCache,
    Belmeto,
    Created,
    Manual
}
