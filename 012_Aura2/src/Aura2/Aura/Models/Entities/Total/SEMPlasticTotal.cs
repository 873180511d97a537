/*
 * Pairs one slot with a plastic extruder and a plastic material and exposes their settings through
 * ISEMTotal. The constructor fixes the three references. Every property forwards to the matching
 * getter on each read, so results follow any later change in the extruder or material objects.
 * Virtual members let a derived class supply different values, and the protected parameterless
 * constructor exists for such subclasses.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace Aura2.Aura.Models.Entities.Total
{
    public class SEMPlasticTotal : ISEMTotal
    {
        private readonly Slot        slot;
        private readonly ExtruderPTotal extruder;
        private readonly PlasticTotal material;
        
        public virtual Slot         Slot     => slot;
        public virtual ExtruderPTotal Extruder => extruder;
        public virtual PlasticTotal Material => material;

        // SliceSetting of extruder
        public virtual double HeatupSpeed        => extruder.GetHeatupSpeed();  
        
        /// <summary>
        /// Fan presence and index are taken from the extruder, not the material.
        /// </summary>
        public virtual bool HasFan               => extruder.GetHasFan();
        public virtual int  FanIndex             => extruder.GetFanIndex();

        /// <summary>
        /// The remaining values are read from the plastic material.
        /// </summary>
        public virtual double FirstLayersHeight        => material.GetFirstLayersHeight();
        public virtual int    TemperatureOnFLs         => material.GetTemperatureOnFLs();
        public virtual int    TemperaturePrint         => material.GetTemperaturePrint();
        /// <summary>
        /// Unlike the surrounding temperatures, these preheat, wait, tool-change and retraction
        /// values are not virtual, so a subclass cannot replace them.
        /// </summary>
        public bool EnablePreheat                    => material.GetEnablePreheat();
        public int  TemperaturePreheat               => material.GetTemperaturePreheat();
        public int  TemperatureWait                  => material.GetTemperatureWait();
        public double ExtraLengthPOnToolChange            => material.GetExtraLengthPOnToolChange();
        public double RetractionLengthOnTravel            => material.GetRetractionLengthOnTravel();
        public virtual bool   EnablePrintCooling             => material.GetEnablePrintCooling();
        /// <summary>Камера поддерживает определённую температуру при печати.</summary>
        public virtual int    ChamberTemperature             => material.GetChamberTemperature();

        /// <summary>
        /// Only derived classes can call this, and it leaves every field null, so a subclass that
        /// does not override a forwarding property would dereference null.
        /// </summary>
        protected SEMPlasticTotal() {}
        
        /// <summary>
        /// No validation is done here, so a null argument is kept and fails only when a property
        /// reads it.
        /// </summary>
        public SEMPlasticTotal(Slot slot, ExtruderPTotal extruder, PlasticTotal material)
        {
            this.slot     = slot;
            this.extruder = extruder;
            this.material = material;
        }
    }
}
