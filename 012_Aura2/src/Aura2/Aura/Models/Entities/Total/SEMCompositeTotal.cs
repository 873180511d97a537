/*
 * Combines one slot with a composite extruder and a composite material into a single ISEMTotal.
 * The three fields are set once by the constructor. Each property then forwards to a getter on the
 * extruder or material on every read, so values reflect those objects' current state rather than a
 * snapshot taken at construction.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace Aura2.Aura.Models.Entities.Total
{
    public class SEMCompositeTotal : ISEMTotal
    {
        private readonly Slot        slot;
        private readonly ExtruderCTotal extruder;
        private readonly CompositeTotal material;

        public virtual Slot         Slot     => slot;
        public virtual ExtruderCTotal Extruder => extruder;
        public virtual CompositeTotal Material => material;

        // SliceSetting of extruder
        public virtual double HeatupSpeed => extruder.GetHeatupSpeed();

        /// <summary>
        /// Fan settings come from the extruder rather than the material.
        /// </summary>
        public bool HasFan => extruder.GetHasFan();
        public virtual int FanIndex => extruder.GetFanIndex();

        /// <summary>
        /// From here down, every value is read from the composite material.
        /// </summary>
        public double FirstLayersHeight => material.GetFirstLayersHeight();
        public int TemperatureOnFLs => material.GetTemperatureOnFLs();
        public int TemperaturePrint => material.GetTemperaturePrint();
        public bool EnablePreheat => material.GetEnablePreheat();
        public int TemperaturePreheat => material.GetTemperaturePreheat();
        public int TemperatureWait => material.GetTemperatureWait();
        public double ExtraLengthPOnToolChange => material.GetExtraLengthPOnToolChange();
        public double RetractionLengthOnTravel => material.GetRetractionLengthOnTravel();
        public bool EnablePrintCooling => material.GetEnablePrintCooling();

        /// <summary>Chamber temperature during printing.</summary>
        public virtual int ChamberTemperature => material.GetChamberTemperature();

        /// <summary>
        /// All three readonly fields stay null and cannot be assigned afterwards, so on such an
        /// instance only Slot, Extruder and Material return without dereferencing null.
        /// </summary>
        public SEMCompositeTotal() { }

        /// <summary>
        /// Arguments are stored as given, without checks, so a null surfaces only when a forwarding
        /// property reads it.
        /// </summary>
        public SEMCompositeTotal(Slot slot, ExtruderCTotal extruder, CompositeTotal material)
        {
            this.slot = slot;
            this.extruder = extruder;
            this.material = material;
        }
    }
}
