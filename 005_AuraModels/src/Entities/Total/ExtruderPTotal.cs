
/*
 * Builds a read-only snapshot of an ExtruderP, taking each ...Over member when it is non-null and
 * the base member otherwise. The snapshot holds the name, XYZ offsets, nozzle diameter, heat-up
 * speed and fan settings.
 */
namespace Aura.Models.Entities.Total
{
    public class ExtruderPTotal
    {
        public string Name { get; }
        public double OffsetX { get; }
        public double OffsetY { get; }
        public double OffsetZ { get; }

        public virtual double NozzleDiameter { get; }

        public virtual double HeatupSpeed { get; }

        public bool HasFan { get; }
        public int FanIndex { get; }

        /// <summary>
        /// Leaves all properties at their defaults for derived types.
        /// </summary>
        protected ExtruderPTotal() { }

        public ExtruderPTotal(ExtruderP extruder)
        {
            Name = extruder.NameOver ?? extruder.Name;

            OffsetX = extruder.OffsetXOver ?? extruder.OffsetX;

            OffsetY = extruder.OffsetYOver ?? extruder.OffsetY;

            OffsetZ = extruder.OffsetZOver ?? extruder.OffsetZ;

            NozzleDiameter = extruder.NozzleDiameterOver ?? extruder.NozzleDiameter;

            HeatupSpeed = extruder.HeatupSpeedOver ?? extruder.HeatupSpeed;

            HasFan = extruder.HasFanOver ?? extruder.HasFan;

            FanIndex = extruder.FanIndexOver ?? extruder.FanIndex;
        }
    }
}
