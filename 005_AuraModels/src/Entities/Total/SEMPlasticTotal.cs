using Aura.Models.Entities.Project;
using System.Text.Json.Serialization;

namespace Aura.Models.Entities.Total
{
    /// <summary>
    /// Plastic counterpart of SEMCompositeTotal. It ties a slot to a plastic extruder and plastic
    /// material, and every wrapper reads live from one of them.
    /// </summary>
    public class SEMPlasticTotal : ISEMTotal
    {
        #region Properties

        /// <summary>
        /// Material slot
        /// </summary>
        public virtual Slot Slot { get; }

        /// <summary>
        /// Associate extruder to SEM
        /// </summary>
        public virtual ExtruderPTotal Extruder { get; }

        /// <summary>
        /// Associated material
        /// </summary>
        public virtual PlasticTotal Material { get; }

        #endregion

        #region Wrapper properties

        // Wrapper properties for SEMPTotal

        /// <summary>
        /// delay from ON to bambinoing in seconds
        /// </summary>
        public virtual double HeatupSpeed
        {
            get
            {
                // This value belongs to the extruder, so SEMs that share an extruder report the
                // same heat-up value whatever their material.
                return Extruder.HeatupSpeed;
            }

        }

        /// <summary>
        /// Indicates if assembled SEMPTotal has any fan attached to it
        /// </summary>
        public virtual bool HasFan
        {
            get
            {
                // Forwarded on each read. A null Extruder, as left by the protected constructor,
                // throws here.
                return Extruder.HasFan;
            }
        }

        /// <summary>
        /// Number in chain of associated fan
        /// </summary>
        /// <remarks>
        /// Less = less priority
        /// </remarks>
        public virtual int FanIndex
        {
            get
            {
                // Taken from the extruder, so the fan order follows the hardware and not the
                // material.
                return Extruder.FanIndex;
            }
        }

        // Wrapper properties for PmTotal

        /// <summary>
        /// Layer height of FLs
        /// </summary>
        /// <remarks>
        /// Warning: in future other materials may have different FLs, so it is necessary to make Layup that can handle it. For now, matter is not solved
        /// </remarks>
        public virtual double FirstLayersHeight
        {
            get
            {
                // Only the material supplies this value. The layer height still follows the
                // material even when several SEMs share one extruder.
                return Material.FirstLayersHeight;
            }
        }

        /// <summary>
        /// Extruder temperature for first layers
        /// </summary>
        public virtual int TemperatureOnFLs
        {
            get
            {
                return Material.TemperatureOnFLs;
            }
        }

        /// <summary>
        /// Extruder temperature for regular layers
        /// </summary>
        public virtual int TemperaturePrint
        {
            get
            {
                return Material.TemperaturePrint;
            }
        }

        /// <summary>
        /// Enables preheat that is used for multiple extruders multi-material (when they reheat while other are printing)
        /// </summary>
        public bool EnablePreheat
        {
            get
            {
                // This only reports the flag. TemperaturePreheat is returned even when this is
                // false, so callers must check it first.
                return Material.EnablePreheat;
            }
        }

        /// <summary>
        /// Temperature for preheat (if enabled). This temperature is used when Extruder is heating up filament for next usage on next tool.
        /// </summary>
        public int TemperaturePreheat
        {
            get
            {
                return Material.TemperaturePreheat;
            }
        }

        /// <summary>
        /// This temperature is used when the Extruder is waiting for next usage on next tool.
        /// </summary>
        public int TemperatureWait
        {
            get
            {
                return Material.TemperatureWait;
            }
        }

        /// <summary>
        /// Priming amount on the tool change in mm (e.g.: 17 mm)
        /// </summary>
        public double ExtraLengthPOnToolChange
        {
            get
            {
                return Material.ExtraLengthPOnToolChange;
            }
        }

        /// <summary>
        /// Retractions amount on travel
        /// </summary>
        public double RetractionLengthOnTravel
        {
            get
            {
                return Material.RetractionLengthOnTravel;
            }
        }


        /// <summary>
        /// Enables printing cooling when appropriate
        /// </summary>
        public virtual bool EnablePrintCooling
        {
            get
            {
                return Material.EnablePrintCooling;
            }
        }


        /// <summary>
        /// Chamber temperature in centigrade
        /// </summary>
        public virtual int ChamberTemperature
        {
            get
            {
                // Taken from the material, so SEMs on one printer can give different chamber
                // temperatures.
                return Material.ChamberTemperature;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Creates an empty object (ONLY FOR EF)
        /// </summary>
        protected SEMPlasticTotal() { }

        /// <summary>
        /// Creates an object
        /// </summary>
        public SEMPlasticTotal(Slot slot, ExtruderPTotal extruder, PlasticTotal material)
        {
            // These are get-only, so the three references cannot be reassigned after this point.
            // Wrappers read through them live.
            Slot = slot;
            Extruder = extruder;
            Material = material;
        }

        #endregion
    }
}
