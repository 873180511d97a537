namespace Aura.Printing.Domain.Entities
{
	/// <summary>
	/// Job field bundle in the same order as Job's constructor parameters, but with a nullable Id.
	/// </summary>
	public record JobData(
		Guid? Id,
		Guid CompanyId,
		Guid? PrintJobSourceId,
		string LocalFilename,
		Guid PrinterId,
		Guid? UserId,
		DateTime CreationDateTime,
		int? Order,
		DateTime? ActualStartTime
	);
}
