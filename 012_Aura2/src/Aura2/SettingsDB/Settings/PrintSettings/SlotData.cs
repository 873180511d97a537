/*
 * Builds a per-slot snapshot from a session slot: its kind, nozzle offsets and the feeder data for
 * each spool, plus a consumption record that the Update and Reset methods change. A plastic slot
 * takes its plastic spool from the extruder's first feeder. A composite slot uses the first feeder
 * for fiber and the second for plastic. Any other ISEMPP leaves Type at its default, the offsets
 * at 0 and both feeders null.
 */
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Factory;
using AuraEntityType = Aura2.Aura.Models.Enums.EntityType;
using Aura2.Aura.Models.Enums;

namespace Aura2.SettingsDB.Settings.PrintSettings
{
    public class SlotData
    {
        public SlotDataType Type { get; }

        public int Index { get; }

        public FeederData PlasticFeeder { get; }

        public FeederData FiberFeeder { get; }

        public double OffsetX { get; }

        public double OffsetY { get; }

        public double OffsetZ { get; }

        public EntityConsumption Consumption { get; }

        public SlotData(ISEMPP sem)
        {
            Index = sem.SlotIndex;

            // Created before any type check, so the consumption record is never null, even for an
            // unrecognised slot.
            Consumption = new EntityConsumption();

            if (sem is ISEMPPPlastic sempPlastic)
            {
                Type = SlotDataType.Plastic;

                // Each offset uses the Total of the extruder's offset setting.
                OffsetX = sempPlastic.Extruder.OffsetX.Total;
                OffsetY = sempPlastic.Extruder.OffsetY.Total;
                OffsetZ = sempPlastic.Extruder.OffsetZ.Total;

                PlasticFeeder = FeederDataFactory.Create(SpoolManager.GetSpool(sempPlastic.Extruder.FirstFeeder),
                    FeederType.Plastic);

                // Returning here keeps FiberFeeder null for plastic slots, which the fiber methods
                // below rely on to ignore fiber updates.
                return;
            }

            if (!(sem is ISEMPPComposite sempComposite))
            {
                return;
            }

            Type = SlotDataType.FiberPlastic;

            OffsetX = sempComposite.Extruder.OffsetX.Total;
            OffsetY = sempComposite.Extruder.OffsetY.Total;
            OffsetZ = sempComposite.Extruder.OffsetZ.Total;

            // In a composite slot, plastic comes from SecondFeeder, while fiber below comes from
            // FirstFeeder.
            PlasticFeeder = FeederDataFactory.Create(SpoolManager.GetSpool(sempComposite.Extruder.SecondFeeder),
                FeederType.Plastic);

            FiberFeeder = FeederDataFactory.Create(SpoolManager.GetSpool(sempComposite.Extruder.FirstFeeder),
                FeederType.Fiber);
        }

        public void UpdatePlasticExtrusion(double delta)
        {
            // Unlike the fiber and reset methods, this does not check a feeder, so plastic
            // consumption is recorded even when PlasticFeeder is null.
            Consumption.IncreasePlasticConsumption(delta);
        }

        public void UpdateFiberExtrusion(double delta)
        {
            // Fiber deltas on a slot without a fiber feeder are dropped silently.
            if (FiberFeeder != null)
                Consumption.IncreaseFiberConsumption(delta);
        }

        public void UpdatePlasticExtrusion(double delta, EntityType entityType)
        {
            // The entity type is cast to the alias type before it is passed on, so it keeps
            // per-entity totals next to the plain totals.
            Consumption.IncreasePlasticConsumption(delta, (AuraEntityType)entityType);
        }

        public void UpdateFiberExtrusion(double delta, EntityType entityType)
        {
            if (FiberFeeder != null)
                Consumption.IncreaseFiberConsumption(delta, (AuraEntityType)entityType);
        }

        public void ResetFiberExtrusion()
        {
            if (FiberFeeder != null)
                Consumption.ResetFiberConsumption();
        }

        public void ResetPlasticExtrusion()
        {
            // Guarded by PlasticFeeder, so for an unrecognised slot the reset does nothing, even
            // though plastic updates were still counted.
            if (PlasticFeeder != null)
                Consumption.ResetPlasticConsumption();
        }
    }
}
