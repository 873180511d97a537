/*
 * Links one profile id to an optional composite id and an optional plastic id, with a record
 * carrying the same three ids for creation.
 */
namespace Aura.Models.Entities;

public class ProfileMaterial : ISetting
{
	public virtual Guid Id { get; }
	public Guid ProfileId { get; set; }
	/// <summary>
	/// Alias for ProfileId: reading and writing go through it, so both names always hold the same
	/// value.
	/// </summary>
	public virtual Guid ProfileGroupId { get => ProfileId; set => ProfileId = value;}
	public Guid? CompositeId { get; set; }
	public Guid? PlasticId { get; set; }

	protected ProfileMaterial() { }
	private ProfileMaterial(Guid id) => Id = id;
	public ProfileMaterial(Guid id, Guid profileId, Guid? compositeId, Guid? plasticId)
	{
		Id = id;
		ProfileId = profileId;
		CompositeId = compositeId;
		PlasticId = plasticId;
	}
}

public record ProfileMaterialCreateData(Guid ProfileGroupId, Guid? PlasticId, Guid? CompositeId);
