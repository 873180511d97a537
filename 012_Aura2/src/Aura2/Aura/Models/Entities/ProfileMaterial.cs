/*
 * Links a profile to an optional composite and an optional plastic by id. ProfileGroupId has no
 * storage of its own: it reads and writes ProfileId.
 */
using System;

namespace Aura2.Aura.Models.Entities;

public class ProfileMaterial : ISetting
{
	/// <summary>
	/// Has no setter, so only the constructors assign it.
	/// </summary>
	public virtual Guid Id { get; }

	public Guid ProfileId { get; set; }

	public virtual Guid ProfileGroupId
	{
		get { return ProfileId; }
		set { ProfileId = value; }
	}

	public Guid? CompositeId { get; set; }

	public Guid? PlasticId { get; set; }

	protected ProfileMaterial()
	{
    }

    private ProfileMaterial(Guid id)
    {
	    Id = id;
    }

	public ProfileMaterial(Guid id, Guid profileId, Guid? compositeId, Guid? plasticId)
	{
		Id = id;
		ProfileId = profileId;
		CompositeId = compositeId;
		PlasticId = plasticId;
	}
}
