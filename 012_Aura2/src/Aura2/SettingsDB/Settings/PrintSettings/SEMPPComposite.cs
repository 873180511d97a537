/*
 * Wraps one composite (fiber plus plastic) slot of a session model: the constructor casts the
 * model's extruder and material settings to the composite types and records the slot number and
 * the two extruder indices. Extruder and Material only forward to those settings and are left out
 * of JSON, so serialization writes the settings objects once. A nested comparer treats two slots
 * as equal when their slot numbers and names match.
 */
using Aura2.SettingsDB.Models;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Data.SQLite;

namespace Aura2.SettingsDB.Settings.PrintSettings
{
    public class SEMPPComposite : ISEMPPComposite, ISEMPP
    {
        [JsonIgnore]
        public IExtruder Extruder
        {
            get { return ExtruderC.Extruder; }
        }

        [JsonIgnore]
        public IMaterial Material
        {
            get { return Composite.Material; }
        }

        /// <summary>
        /// Protected setters let subclasses replace the settings objects; Extruder and Material
        /// then follow, because they are read through these properties on every access.
        /// </summary>
        public ExtruderCSettings ExtruderC { get; protected set; }

        public CompositeSettings Composite { get; protected set; }

        public int SlotIndex { get; protected set; }

        public int FiberExtruderIndex { get; private set; }

        /// <summary>
        /// The session model this slot was built from; SessionPP finds each role's slot by it.
        /// </summary>
        [JsonIgnore]
        public ISEMModel EM { get; private set; }

        public int PlasticExtruderIndex { get; private set; }

        public int Temperature { get; set; }

        /// <summary>
        /// The casts throw InvalidCastException if the model returns settings of other types.
        /// SlotIndex is copied from model.ID.Slot.Total at construction and does not track later
        /// changes.
        /// </summary>
        public SEMPPComposite(ISEMModel model, int fiberExtruderIndex, int plasticExtruderIndex)
        {
            ExtruderC = (ExtruderCSettings)model.GetExtruderModel();
            Composite = (CompositeSettings)model.GetMaterialModel();
            FiberExtruderIndex = fiberExtruderIndex;
            SlotIndex = model.ID.Slot.Total;
            EM = model;
            PlasticExtruderIndex = plasticExtruderIndex;
        }

        /// <summary>
        /// Created once and shared by all callers; the comparer keeps no state.
        /// </summary>
        public static IEqualityComparer<ISEMPPComposite> SlotPFComparer { get; } = new ExtruderPFEqualityComparer();

        [ExcludeFromCodeCoverage]
        public sealed class ExtruderPFEqualityComparer : IEqualityComparer<ISEMPPComposite>
        {
            public bool Equals(ISEMPPComposite x, ISEMPPComposite y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                // The exact runtime type must match, so a subclass instance never equals a base
                // instance even with the same slot and names.
                if (x.GetType() != y.GetType()) return false;
                return x.SlotIndex == y.SlotIndex && x.Composite.Name == y.Composite.Name &&
                       x.Extruder.Name == y.Extruder.Name;
            }

            public int GetHashCode(ISEMPPComposite obj)
            {
                unchecked
                {
                    // Unchecked arithmetic lets overflow wrap silently. For SlotIndex 2, the first
                    // step gives 2 × 397 = 794, which is then XORed with the extruder settings'
                    // hash code, and the same mixing repeats for the composite settings.
                    var hashCode = obj.SlotIndex;
                    hashCode = (hashCode * 397) ^ obj.ExtruderC.GetHashCode();
                    hashCode = (hashCode * 397) ^ obj.Composite.GetHashCode();
                    return hashCode;
                }
            }
        }
    }
}
