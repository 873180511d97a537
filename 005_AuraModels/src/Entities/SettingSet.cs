/*
 * Groups setting ids under one required printer id: an optional profile id and an optional id for
 * each print feature, among them insets, infill, support, brim and skirt.
 */
using System.Text.Json.Serialization;

namespace Aura.Models.Entities;

public class SettingSet : ISetting
{
	public virtual Guid Id { get; set; }
	public virtual Guid PrinterId { get; set; }
	public virtual Guid? ProfileId { get; set; }
	/// <summary>
	/// Each of these ids is nullable, so any feature can stay unlinked.
	/// </summary>
	public virtual Guid? Inset0SemId { get; set; }
	public virtual Guid? InsetXPSemId { get; set; }
	public virtual Guid? InfillPSemId { get; set; }
	public virtual Guid? InfillPCellularSemId { get; set; }
	public virtual Guid? SupportSemId { get; set; }
	public virtual Guid? SupportInterfaceSemId { get; set; }
	public virtual Guid? BrimSemId { get; set; }
	public virtual Guid? SkirtSemId { get; set; }
	public virtual Guid? InsetXFSemId { get; set; }
	public virtual Guid? InfillFSemId { get; set; }
}
