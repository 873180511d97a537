using Aura.Models.Entities.Project;
using System.Text.Json.Serialization;

namespace Aura.Models.Entities.Total
{
    /// <summary>
    /// Binds one material slot to a composite extruder and a composite material, and forwards their
    /// settings. Extruder-side values come from Extruder and material-side values come from
    /// Material, so both must be set before any wrapper property is read.
    /// </summary>
    public class SEMCompositeTotal : ISEMTotal
    {
        #region Properties

        /// <summary>
        /// Material slot
        /// </summary>
        public virtual Slot Slot { get; }

        /// <summary>
        /// Associate extruder to SEM
        /// </summary>
        public virtual ExtruderCTotal Extruder { get; }

        /// <summary>
        /// Associated material
        /// </summary>
        public virtual CompositeTotal Material { get; }

        #endregion

        #region Wrapper properties

        // Wrapper properties for SEMCTotal 

        /// <summary>
        /// delay from ON to bambinoing in seconds
        /// </summary>
        public virtual double HeatupSpeed
        {
            get
            {
                // Reads straight through on every access, so a changed extruder value shows here
                // at once. A null Extruder, as left by the parameterless constructor, throws here.
                return Extruder.HeatupSpeed;
            }

        }

        /// <summary>
        /// Indicates if assembled SCInfo has any fan attached to it
        /// </summary>
        public bool HasFan
        {
            get
            {
                // Forwarded from the extruder rather than the material, so two SEMs that share an
                // extruder always agree on fan presence.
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

        // Wrapper properties for SEMTTotal

        /// <summary>
        /// Layer height of FLs
        /// </summary>
        /// <remarks>
        /// Warning: in future other materials may have different FLs, so it is necessary to make Layup that can handle it. For now, matter is not solved
        /// </remarks>
        public double FirstLayersHeight
        {
            get
            {
                // Only the material supplies this value. A null Material, as left by the
                // parameterless constructor, throws on this and every later wrapper.
                return Material.FirstLayersHeight;
            }
        }

        /// <summary>
        /// Extruder temperature for first layers
        /// </summary>
        public int TemperatureOnFLs
        {
            get
            {
                return Material.TemperatureOnFLs;
            }
        }

        /// <summary>
        /// Extruder temperature for regular layers
        /// </summary>
        public int TemperaturePrint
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
                // When this is false, TemperaturePreheat is still returned as stored. Callers must
                // check this flag themselves.
                return Material.EnablePreheat;
            }
        }

        /// <summary>
        /// Temperature for preheat (if enables). This temperature is used when Extruder is heating up filament for next usage on next tool.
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
        public bool EnablePrintCooling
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
                // Unlike the other temperatures, this one comes from the material and not the
                // extruder, so two SEMs on the same printer may report different chamber values.
                return Material.ChamberTemperature;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Creates an empty object
        /// </summary>
        public SEMCompositeTotal() { }


        /// <summary>
        /// Creates a object
        /// </summary>
        public SEMCompositeTotal(Slot slot, ExtruderCTotal extruder, CompositeTotal material)
        {
            // The properties are get-only, so these three references are fixed from here on.
            // Sharing is by reference, and changes made to the extruder or material later show
            // through the wrappers.
            Slot = slot;
            Extruder = extruder;
            Material = material;
        }

        #endregion
    }
}
