/*
 * Stores which extruders and which plastic or composite material fill a printer slot, scoped to a
 * company and optionally a user and project. Create, FromModel and FromAuraModel each deconstruct
 * a ScopedId into entity id, company, user and project, then call the constructor. FromModel
 * copies a source entity under the new scope, while FromAuraModel also sets a new printer and slot
 * key and optionally a new slot id. The DeepCopy overloads route to these, and Map turns an entity
 * into the project model.
 */
#region Using Directives

using System;

using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;

#endregion

namespace Aura.Monolith.Domain.Entitites
{
	public class SlotExtruderMaterialEntity : IScopedEntity
	{
		#region Instance Members

		/// <summary>
		/// Scope fields go to readonly-backed properties; Key is not assigned and stays 0 until
		/// set.
		/// </summary>
		public SlotExtruderMaterialEntity(System.Guid id, System.Guid companyId, System.Guid? userId, System.Guid? projectId, Guid slotId,
			Guid? printerId, int slotKey, Guid? compositeId, Guid? extruderCId, Guid? extruderPId, Guid? plasticId)
		{
			Id = id;
			_projectId = projectId;
			_userId = userId;
			_companyId = companyId;
			SlotId = slotId;
			PrinterId = printerId;
			SlotKey = slotKey;
			ExtruderCId = extruderCId;
			ExtruderPId = extruderPId;
			CompositeId = compositeId;
			PlasticId = plasticId;
		}

		public virtual System.Guid Id { get; }
		public int Key { get; set; }
		public int SlotKey { get; set; }
		public Guid? ExtruderCId { get; set; }
		public Guid? ExtruderPId { get; set; }
		public Guid? PlasticId { get; set; }
		public Guid? CompositeId { get; set; }
		public Guid SlotId { get; set; }
		public Guid? PrinterId { get; set; }

		/// <summary>
		/// Company and project are init-only, so they stay fixed after initialization; UserId stays
		/// settable.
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

		/// <summary>
		/// Create's parameter order differs from the constructor's, and the ids share the Guid?
		/// type, so any reordering must be checked by hand because a mismatch compiles.
		/// </summary>
		public static SlotExtruderMaterialEntity Create(ScopedId targetId, Guid? plasticId, Guid? compositeId, Guid? extruderCId, Guid? extruderPId, Guid slotId,
			Guid? printerId, int slotKey)
		{
			targetId.Deconstruct(out System.Guid entityId, out System.Guid companyId, out System.Guid? userId, out System.Guid? projectId);
			
			return new SlotExtruderMaterialEntity(entityId, companyId, userId, projectId, slotId, printerId, slotKey, compositeId, extruderCId,
				extruderPId, plasticId);
		}

		/// <summary>
		/// The model receives only the id, slot, extruder and material ids; PrinterId, SlotKey, Key
		/// and scope are left out.
		/// </summary>
		public static Aura.Models.Entities.Project.SlotExtruderMaterial Map(SlotExtruderMaterialEntity sem)
			=> new Aura.Models.Entities.Project.SlotExtruderMaterial(sem.Id, sem.SlotId, sem.ExtruderCId,
				sem.ExtruderPId,
				sem.PlasticId,
				sem.CompositeId);

		public static SlotExtruderMaterialEntity FromModel(ScopedId targetId, SlotExtruderMaterialEntity sem)
		{
			targetId.Deconstruct(out System.Guid entityId, out System.Guid companyId, out System.Guid? userId, out System.Guid? projectId);
			
			return new SlotExtruderMaterialEntity(entityId, companyId, userId, projectId, sem.SlotId, sem.PrinterId, sem.SlotKey, sem.CompositeId,
				sem.ExtruderCId, sem.ExtruderPId,
				sem.PlasticId);
		}

		public SlotExtruderMaterialEntity DeepCopy(ScopedId targetId)
			=> FromModel(targetId, this);

		/// <summary>
		/// slotId is a non-nullable Guid here, so the copy always takes the given slot rather than
		/// the source's.
		/// </summary>
		public SlotExtruderMaterialEntity DeepCopy(ScopedId targetId, System.Guid printerId, System.Guid slotId, int slotKey)
			=> FromAuraModel(targetId, this, printerId, slotKey, slotId);

		public static SlotExtruderMaterialEntity FromAuraModel(ScopedId targetId, SlotExtruderMaterialEntity sem, System.Guid printerId,
			int slotKey, Guid? slotId = null)
		{
			targetId.Deconstruct(out System.Guid entityId, out System.Guid companyId, out System.Guid? userId, out System.Guid? projectId);
			
			// A null slotId keeps the source slot, while printerId and slotKey always replace the
			// source values.
			return new SlotExtruderMaterialEntity(entityId, companyId, userId, projectId, slotId ?? sem.SlotId, printerId, slotKey,
				sem.CompositeId,
				sem.ExtruderCId, sem.ExtruderPId,
				sem.PlasticId);
		}
		#endregion

		#region Fields

		private readonly System.Guid _companyId;
		private System.Guid? _userId;
		private readonly System.Guid? _projectId;

		#endregion
	}
}
