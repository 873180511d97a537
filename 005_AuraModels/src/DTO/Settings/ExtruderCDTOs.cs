/*
 * Wraps a list of ExtruderCDTO records in one record for transfer.
 */
using System.Collections.Generic;

namespace Aura.Models.DTO.Settings
{
    public record ExtruderCDTOs(List<ExtruderCDTO> Items);
}
