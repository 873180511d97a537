/*
 * Holds two records: the fields for creating a printer, and a set of printers paired with a new
 * user id.
 */
using Aura.API.Contract;
using Aura.Monolith.API.Contract;
using Aura.Printing.Domain.Entities;
using Aura.Printing.Domain.Repositories;
using Aura.Util;

namespace Aura.Printing.Domain.Services.Entities;

public record CreatePrinterData(Guid CompanyId, Guid UserId, Guid PrinterModelId, string Name, string Description);

public record UpdatePrintersUserData(IEnumerable<Printer> Printers, Guid NewUserId);
