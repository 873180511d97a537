/*
 * Creation input for a profile-material link. Its positional order puts PlasticId before
 * CompositeId, the reverse of the entity constructor.
 */
using System;

namespace Aura2.Aura.Models.Entities;

public record ProfileMaterialCreateData(Guid ProfileId, Guid? PlasticId, Guid? CompositeId)
{
	public Guid ProfileId { get; init; } = ProfileId;
	public Guid? PlasticId { get; init; } = PlasticId;
	public Guid? CompositeId { get; init; } = CompositeId;
}
