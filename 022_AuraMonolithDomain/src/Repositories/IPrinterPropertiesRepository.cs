/*
 * Defines persistence for printer properties addressed through ScopedId. Most reads take an isDeep
 * flag that defaults to false, so callers get the shallow form unless they ask for the deep one.
 * Creation and duplication accept an optional originalApTemplateId. Source tracking uses the
 * PrinterPropertiesSourceType enum nested in PrinterProperties.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

namespace Aura.Monolith.Domain.Repositories;

public interface IPrinterPropertiesRepository
{
    Task<PrinterProperties> CreateAsync(ScopedId targetId, Guid? originalApTemplateId = default);
    Task<PrinterProperties> DuplicateAsync(ScopedId originId, ScopedId targetId, Guid? originalApTemplateId = default);
    Task<PrinterProperties> AddAsync(PrinterProperties printer);
    Task AddAsync(IEnumerable<PrinterProperties> printers);
    Task ApplyChangesAsync(PrinterProperties printer, PrinterProperties changes);
    Task UpdateAsync(PrinterProperties printer);
    Task UpdateAsync(IEnumerable<PrinterProperties> printers);
    Task DeleteAsync(PrinterProperties printer);
    Task DeleteAsync(IEnumerable<PrinterProperties> printers);

    /// <summary>
    /// Set isDeep to true when the caller needs the deep form of each record; the default is false.
    /// </summary>
    Task<IEnumerable<PrinterProperties>> ReadByCompanyIdAsync(Guid companyId, bool isDeep = false);
    Task<IEnumerable<PrinterProperties>> ReadByCompanyAndUserIdAsync(Guid companyId, Guid userId, bool isDeep = false);
    Task<IEnumerable<PrinterProperties>> ReadByIdAndProjectNotNullAsync(ScopedId id, bool isDeep = false);
    /// <summary>
    /// Unlike the other reads, this one has no isDeep parameter.
    /// </summary>
    Task<IEnumerable<PrinterProperties>> ReadBySourceProjectIdAsync(Guid companyId, Guid userId, Guid sourceProjectId, PrinterProperties.PrinterPropertiesSourceType sourceType);
    Task UpdateSourceAsync(PrinterProperties printer, PrinterProperties.PrinterPropertiesSourceType sourceType, Guid? sourceProjectId);
    Task<PrinterProperties> ReadByIdAsync(ScopedId id, bool isDeep = false);
}
