/*
 * Joins a settings set with its slot, extruder and material records to build one aggregate of
 * total objects. BuildSessionSetTotal resolves eight required plastic roles and two optional
 * composite roles. For each role it follows the set's SEM id to a SlotExtruderMaterial record,
 * then follows that record's SlotId to a slot. Required lookups go through TrySingle, which prints
 * a diagnostic listing before the exception escapes. One PrinterTotal and the same role totals go
 * to both ProfileTotal and SettingsSetTotal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Models.Entities.Project;

namespace Aura.Models.Entities.Total
{
    public class TotalBuilder
    {
        /// <summary>
        /// Returns the single match as Enumerable.Single does. When Single throws because there is
        /// no match or more than one, it prints every element with its predicate result, for
        /// example two lines ending True for a duplicated id. It then rethrows with throw; so the
        /// caller sees the original exception and stack trace. The listing enumerates source again
        /// and runs predicate once more on each element.
        /// </summary>
        public static T TrySingle<T>(IEnumerable<T> source, Func<T, bool> predicate)
        {
            try
            {
                return source.Single(predicate);
            }
            catch (Exception e)
            {
                // Interpolating source usually prints only the collection's type name; the
                // per-element lines carry the detail.
                Console.WriteLine($"Single {source} failed: {e.Message}");

                foreach (var value in source)
                {
                    Console.WriteLine($">> {value}: {predicate(value)}");
                }

                throw;
            }
        }

        /// <summary>
        /// A plastic role whose SEM id, or whose SEM's SlotId, has zero matches or several matches
        /// throws through TrySingle. Extruder and material lookups use SingleOrDefault, so a
        /// missing record passes null into the total's constructor, while a duplicate throws
        /// without the listing.
        /// </summary>
        public static SettingsSetTotal BuildSessionSetTotal(
            Printer printer,
            Profile profile,
            SettingsSet settingsSet,
            IEnumerable<Slot> slots,
            IEnumerable<SlotExtruderMaterial> sems,
            IEnumerable<Plastic> plastics,
            IEnumerable<Composite> composites,
            IEnumerable<ExtruderP> extruderPs,
            IEnumerable<ExtruderC> extruderCs)
        {
            // Each slot lookup uses the SEM found on the line before, so within a pair the SEM
            // must be resolved first.
            var semInset0 = TrySingle(sems, a => a.Id == settingsSet.Inset0SemId);
            var slotPlastic0 = TrySingle(slots, a => a.Id == semInset0.SlotId);
            var semInsetXP = TrySingle(sems, a => a.Id == settingsSet.InsetXpSemId);
            var slotPlasticXP = TrySingle(slots, a => a.Id == semInsetXP.SlotId);
            var semInfillPSolid = TrySingle(sems, a => a.Id == settingsSet.InfillPSemId);
            var slotInfillPSolid = TrySingle(slots, a => a.Id == semInfillPSolid.SlotId);
            var semInfillPCellular = TrySingle(sems, a => a.Id == settingsSet.InfillPCellularSemId);
            var slotInfillPCellular = TrySingle(slots, a => a.Id == semInfillPCellular.SlotId);
            var semSupport = TrySingle(sems, a => a.Id == settingsSet.SupportSemId);
            var slotSupport = TrySingle(slots, a => a.Id == semSupport.SlotId);
            var semSupportInterface = TrySingle(sems, a => a.Id == settingsSet.SupportInterfaceSemId);
            var slotSupportInterface = TrySingle(slots, a => a.Id == semSupportInterface.SlotId);
            var semBrim = TrySingle(sems, a => a.Id == settingsSet.BrimSemId);
            var slotBrim = TrySingle(slots, a => a.Id == semBrim.SlotId);
            var semSkirt = TrySingle(sems, a => a.Id == settingsSet.SkirtSemId);
            var slotSkirt = TrySingle(slots, a => a.Id == semSkirt.SlotId);
            // The composite roles are optional: with no matching record the role stays null and no
            // slot lookup runs.
            var semInsetXF = sems.SingleOrDefault(a => a.Id == settingsSet.InsetXfSemId);
            // SingleOrDefault still throws when two SEMs share the id; only the no-match case
            // becomes null.
            var slotCompositeInsetXF = semInsetXF is null
                ? null
                : TrySingle(slots, a => a.Id == semInsetXF.SlotId);
            var semInfillF = sems.SingleOrDefault(a => a.Id == settingsSet.InfillFSemId);
            var slotCompositeInfillF = semInfillF is null
                ? null
                : TrySingle(slots, a => a.Id == semInfillF.SlotId);

            // The slot, ExtruderPId and PlasticId all come from the same SEM, so each role total
            // describes one SEM record.
            var s0 = new SEMPlasticTotal(
                slotPlastic0,
                new ExtruderPTotal(extruderPs.SingleOrDefault(a => a.Id == semInset0.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(a => a.Id == semInset0.PlasticId)));

            var sexp = new SEMPlasticTotal(
                slotPlasticXP,
                new ExtruderPTotal(extruderPs.SingleOrDefault(a => a.Id == semInsetXP.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(a => a.Id == semInsetXP.PlasticId)));

            var sifps = new SEMPlasticTotal(
                slotInfillPSolid,
                new ExtruderPTotal(extruderPs.SingleOrDefault(a => a.Id == semInfillPSolid.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(a => a.Id == semInfillPSolid.PlasticId)));

            var sifpc = new SEMPlasticTotal(
                slotInfillPCellular,
                new ExtruderPTotal(extruderPs.SingleOrDefault(a => a.Id == semInfillPCellular.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(a => a.Id == semInfillPCellular.PlasticId)));

            var ss = new SEMPlasticTotal(
                slotSupport,
                    new ExtruderPTotal(extruderPs.SingleOrDefault(a => a.Id == semSupport.ExtruderPId)),
                    new PlasticTotal(plastics.SingleOrDefault(a => a.Id == semSupport.PlasticId)));

            var ssi = new SEMPlasticTotal(
                slotSupportInterface,
                new ExtruderPTotal(extruderPs.SingleOrDefault(a => a.Id == semSupportInterface.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(a => a.Id == semSupportInterface.PlasticId)));

            var sb = new SEMPlasticTotal(
                slotBrim,
                new ExtruderPTotal(extruderPs.SingleOrDefault(a => a.Id == semBrim.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(a => a.Id == semBrim.PlasticId)));

            var ssk = new SEMPlasticTotal(
                slotSkirt,
                new ExtruderPTotal(extruderPs.SingleOrDefault(a => a.Id == semSkirt.ExtruderPId)),
                new PlasticTotal(plastics.SingleOrDefault(a => a.Id == semSkirt.PlasticId)));

            // cif, like cff below, is null exactly when no SEM matched, because a found SEM yields
            // either a slot or an exception. The null is passed on to both totals.
            var cif = slotCompositeInsetXF is null || semInsetXF is null ? null : new SEMCompositeTotal(
                slotCompositeInsetXF,
                new ExtruderCTotal(extruderCs.SingleOrDefault(a => a.Id == semInsetXF.ExtruderCId)),
                new CompositeTotal(composites.SingleOrDefault(a => a.Id == semInsetXF.CompositeId)));

            var cff = slotCompositeInfillF is null || semInfillF is null ? null : new SEMCompositeTotal(
                slotCompositeInfillF,
                new ExtruderCTotal(extruderCs.SingleOrDefault(a => a.Id == semInfillF.ExtruderCId)),
                new CompositeTotal(composites.SingleOrDefault(a => a.Id == semInfillF.CompositeId)));

            // This single PrinterTotal instance is shared by the profile total and the returned
            // set total.
            var printerTotal = new PrinterTotal(printer);
            // The ten role totals go by position, in the same order, to ProfileTotal and
            // SettingsSetTotal, so a change to either constructor's parameter order must be
            // matched here.
            var profileTotal = new ProfileTotal(
                profile, printerTotal,
                s0, sexp, sifps, sifpc, ss, ssi, sb, ssk, cif, cff);

            return new SettingsSetTotal(
                printerTotal, profileTotal,
                s0, sexp, sifps, sifpc, ss, ssi, sb, ssk, cif, cff);
        }
    }
}
