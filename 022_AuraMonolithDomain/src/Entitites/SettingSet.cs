/*
 * Stores a scoped settings set: a printer reference plus a nullable slot-extruder-material id for
 * each print feature, owned by a company and optionally a user and project. Create, FromModel and
 * FromAuraModel each deconstruct a ScopedId into entity id, company, user and project before
 * calling the constructor. FromModel copies every setting from an existing set under the new
 * scope, while FromAuraModel also takes a new printer key and optionally a new printer id. The
 * DeepCopy overloads route to these two, and Map converts a set into the project model, leaving
 * out keys and scope.
 */
#region Using Directives

using System;

using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

#endregion

namespace Aura.Monolith.Domain.Entitites
{
	public class SettingSet : IScopedEntity
	{
		#region Instance Members

		/// <summary>
		/// userId and projectId default to null, so a set built without them is scoped to the
		/// company alone; Key is not assigned here and stays 0 until set.
		/// </summary>
		public SettingSet(System.Guid id, int printerKey, System.Guid companyId, System.Guid printerId, Guid? profileId = null,
			Guid? profileGroupId = null, Guid? inset0SemId = null, Guid? insetXPSemId = null, Guid? infillPSemId = null,
			Guid? infillPCellularSemId = null, Guid? supportSemId = null, Guid? supportInterfaceSemId = null,
			Guid? brimSemId = null,
			Guid? skirtSemId = null, Guid? insetXFSemId = null, Guid? infillFSemId = null,
			System.Guid? userId = default, System.Guid? projectId = default)
		{
			Id = id;
			PrinterKey = printerKey;
			_companyId = companyId;
			PrinterId = printerId;
			ProfileId = profileId;
			ProfileGroupId = profileGroupId;
			Inset0SemId = inset0SemId;
			InsetXPSemId = insetXPSemId;
			InfillPSemId = infillPSemId;
			InfillPCellularSemId = infillPCellularSemId;
			SupportSemId = supportSemId;
			SupportInterfaceSemId = supportInterfaceSemId;
			BrimSemId = brimSemId;
			SkirtSemId = skirtSemId;
			InsetXFSemId = insetXFSemId;
			InfillFSemId = infillFSemId;
			_userId = userId;
			_projectId = projectId;
		}

		public virtual System.Guid Id { get; }

		/// <summary>
		/// No constructor or factory shown sets Key, so every copy starts with Key 0 whatever the
		/// source held.
		/// </summary>
		public int Key { get; set; }
		public int PrinterKey { get; set; }
		public System.Guid PrinterId { get; set; }
		public Guid? ProfileId { get; set; }
		public Guid? ProfileGroupId { get; set; }

		public Guid? Inset0SemId { get; set; }

		public Guid? InsetXPSemId { get; set; }
		public Guid? InfillPSemId { get; set; }
		public Guid? InfillPCellularSemId { get; set; }
		public Guid? SupportSemId { get; set; }
		public Guid? SupportInterfaceSemId { get; set; }
		public Guid? BrimSemId { get; set; }
		public Guid? SkirtSemId { get; set; }

		public Guid? InsetXFSemId { get; set; }

		public Guid? InfillFSemId { get; set; }

		/// <summary>
		/// CompanyId and ProjectId are init-only over readonly fields, so a set's company and
		/// project stay fixed after initialization, while UserId can be reassigned.
		/// </summary>
		public virtual System.Guid CompanyId
		{
			get => _companyId;
			init => _companyId = value;
		}

		public virtual System.Guid? UserId
		{
			get => _userId;
			set => _userId = value;
		}

		public virtual System.Guid? ProjectId
		{
			get => _projectId;
			init => _projectId = value;
		}

		public static SettingSet Create(ScopedId targetId, System.Guid printerId, int printerKey, Guid? profileId, Guid? profileGroupId, Guid? inset0SemId, Guid? insetXPSemId,
			Guid? infillPSemId, Guid? infillPCellularSemId, Guid? supportSemId, Guid? supportInterfaceSemId,
			Guid? brimSemId, Guid? skirtSemId, Guid? insetXFSemId, Guid? infillFSemId)
		{
			// The ScopedId supplies the new entity's id and scope; the printer and feature ids
			// come from the caller's arguments.
			targetId.Deconstruct(out System.Guid entityId, out System.Guid companyId, out System.Guid? userId, out System.Guid? projectId);
			
			return new SettingSet(entityId, printerKey, companyId, printerId, profileId, profileGroupId, inset0SemId, insetXPSemId, infillPSemId, infillPCellularSemId,
				supportSemId, supportInterfaceSemId, brimSemId, skirtSemId, insetXFSemId, infillFSemId, userId, projectId);
		}

		/// <summary>
		/// The model gets only ids, so Key, PrinterKey and the company, user and project scope are
		/// dropped.
		/// </summary>
		public static Aura.Models.Entities.Project.SettingsSet Map(SettingSet ss)
			=> new Aura.Models.Entities.Project.SettingsSet(ss.Id, ss.PrinterId, ss.ProfileId, ss.ProfileGroupId,
				ss.Inset0SemId,
				ss.InsetXPSemId, ss.InfillPSemId, ss.InfillPCellularSemId, ss.SupportSemId,
				ss.SupportInterfaceSemId, ss.BrimSemId, ss.SkirtSemId, ss.InsetXFSemId, ss.InfillFSemId);

		public static SettingSet FromModel(ScopedId targetId, SettingSet set)
		{
			targetId.Deconstruct(out System.Guid entityId, out System.Guid companyId, out System.Guid? userId, out System.Guid? projectId);
			
			return new SettingSet(entityId, set.PrinterKey, companyId, set.PrinterId, set.ProfileId, set.ProfileGroupId,
				set.Inset0SemId, set.InsetXPSemId, set.InfillPSemId, set.InfillPCellularSemId,
				set.SupportSemId, set.SupportInterfaceSemId, set.BrimSemId, set.SkirtSemId, set.InsetXFSemId,
				set.InfillFSemId, userId, projectId);
		}

		public SettingSet DeepCopy(ScopedId targetId)
			=> FromModel(targetId, this);

		/// <summary>
		/// The printer id is a non-nullable Guid here, so FromAuraModel's fallback to the source
		/// printer never applies on this path.
		/// </summary>
		public SettingSet DeepCopy(ScopedId targetId, System.Guid printerId, int printKey)
			=> FromAuraModel(targetId, this, printKey, printerId);
		
		public static SettingSet FromAuraModel(ScopedId targetId, SettingSet set, int printerKey, Guid? printerId = null)
		{
			targetId.Deconstruct(out System.Guid entityId, out System.Guid companyId, out System.Guid? userId, out System.Guid? projectId);
			
			// With no printer id given, the copy keeps the source's printer: FromAuraModel(scope,
			// set, 3) gives a set with PrinterKey 3 and set.PrinterId.
			return new SettingSet(entityId, printerKey, companyId, printerId ?? set.PrinterId, set.ProfileId, set.ProfileGroupId,
				set.Inset0SemId, set.InsetXPSemId, set.InfillPSemId, set.InfillPCellularSemId,
				set.SupportSemId, set.SupportInterfaceSemId, set.BrimSemId, set.SkirtSemId, set.InsetXFSemId,
				set.InfillFSemId, userId, projectId);
		}

		#endregion

		#region Fields

		private readonly System.Guid _companyId;
		private System.Guid? _userId;
		private readonly System.Guid? _projectId;

		#endregion
	}
}
