/*
 * A record holding only a printer id, the same single argument that ExtruderP.Create takes.
 */
using System;


namespace Aura2.Aura.Models.Entities;

public record ExtruderPCreateData(Guid PrinterId);
