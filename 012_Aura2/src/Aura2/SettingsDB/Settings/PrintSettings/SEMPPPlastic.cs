/*
 * Wraps one plastic-only slot of a session model: the constructor casts the model's extruder and
 * material settings to the plastic types and records the slot number and extruder index. Extruder
 * and Material forward to those settings and are excluded from JSON. The nested comparer matches
 * slots by slot number, material name and extruder name after checking that both objects have the
 * same concrete type.
 */
using Aura2.SettingsDB.Models;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Aura2.SettingsDB.Settings.PrintSettings
{
    public class SEMPPPlastic : ISEMPPPlastic, ISEMPP
    {
        [JsonIgnore]
        public IExtruder Extruder
        {
            get { return ExtruderP.Extruder; }
        }

        [JsonIgnore]
        public IMaterial Material
        {
            get { return Plastic.Material; }
        }

        public ExtruderPSettings ExtruderP { get; private set; }

        public PlasticSettings Plastic { get; private set; }

        public int SlotIndex { get; private set; }

        public int ExtruderIndex { get; private set; }

        /// <summary>
        /// The session model this slot was built from; SessionPP finds each role's slot by it.
        /// </summary>
        [JsonIgnore]
        public ISEMModel EM { get; private set; }

        [ExcludeFromCodeCoverage]
        public int Temperature { get; set; }

        /// <summary>
        /// The casts throw InvalidCastException if the model holds non-plastic settings. SlotIndex
        /// is read once from model.ID.Slot.Total.
        /// </summary>
        public SEMPPPlastic(ISEMModel model, int extruderIndex)
        {
            ExtruderP = (ExtruderPSettings)model.GetExtruderModel();
            Plastic = (PlasticSettings)model.GetMaterialModel();
            ExtruderIndex = extruderIndex;
            SlotIndex = model.ID.Slot.Total;
            EM = model;
        }

        /// <summary>
        /// A public static field shared by all callers; the comparer itself keeps no state.
        /// </summary>
        public static ExtruderPEqualityComparer ExtruderComparer = new ExtruderPEqualityComparer();

        [ExcludeFromCodeCoverage]
        public class ExtruderPEqualityComparer : IEqualityComparer<ISEMPPPlastic>
        {
            public bool Equals(ISEMPPPlastic x, ISEMPPPlastic y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                // The runtime types must be identical, so different ISEMPPPlastic implementations
                // never compare equal.
                if (x.GetType() != y.GetType()) return false;
                return x.SlotIndex == y.SlotIndex && x.Plastic.Name == y.Plastic.Name &&
                       x.Extruder.Name == y.Extruder.Name;
            }

            public int GetHashCode(ISEMPPPlastic obj)
            {
                unchecked
                {
                    // Overflow wraps inside unchecked. The slot number is mixed as hash × 397 XOR
                    // the next part, first with the Extruder object's hash and then with the
                    // Plastic settings' hash. Unlike Equals, it uses object hash codes rather than
                    // names.
                    var hashCode = obj.SlotIndex;
                    hashCode = (hashCode * 397) ^ obj.Extruder.GetHashCode();
                    hashCode = (hashCode * 397) ^ obj.Plastic.GetHashCode();
                    return hashCode;
                }
            }
        }
    }
}
