using System.Collections.Generic;

namespace Aura.Models.DTO.Settings
{
    /// <summary>
    /// Детали принтеров в виде списка PrinterDTO
    /// </summary>
    public record PrinterDTOs(List<PrinterDTO> Items);
}
