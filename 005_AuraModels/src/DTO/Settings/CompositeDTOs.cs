/*
 * Wraps a list of CompositeDTO items as one record value.
 */
using System.Collections.Generic;
namespace Aura.Models.DTO.Settings;

public record CompositeDTOs(List<CompositeDTO> Items);
