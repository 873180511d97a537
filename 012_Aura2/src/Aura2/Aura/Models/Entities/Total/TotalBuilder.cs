/*
 * Assembles a SettingsSetTotal from a printer, a profile and flat lists of slots,
 * slot-extruder-materials, plastics, composites and extruders, each keyed by short slot codes.
 * Required slots and materials are fetched with TrySingle, so a missing or duplicated key stops
 * the build with an exception. Extruders, plastics and composites are fetched with SingleOrDefault
 * and may come back null. Each slot is paired with its extruder and plastic into a
 * SEMPlasticTotal, the optional Z0P and Z1P entries become a SEMCompositeTotal or null, and the
 * same totals are passed both into ProfileTotal and into the final SettingsSetTotal.
 */
using Aura2.Aura.Models.Entities.Project;
using Aura2.Aura.Models.Limits;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Models.Entities.Total
{
    public class TotalBuilder
    {
        /// <summary>
        /// Returns the one element that matches predicate. Enumerable.Single throws
        /// InvalidOperationException when none or several match, and the bare throw rethrows it, so
        /// the caller sees that exception with its original stack trace.
        /// </summary>
        public static TSource TrySingle<TSource>(IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            try
            {
                return source.Single(predicate);
            }
            catch (Exception)
            {
                foreach (var item in source)
                {
                }
                throw;
            }
        }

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
             // Keys are compared with string ==, which is ordinal and case-sensitive, so a slot
             // keyed "s0p" would not match "S0P".
             Slot S0P = TrySingle(slots, s => s.Key == "S0P"),
            S0C = TrySingle(slots, s => s.Key == "S0C"),
            S1P = TrySingle(slots, s => s.Key == "S1P"),
            S1C = TrySingle(slots, s => s.Key == "S1C"),
            Z0 = TrySingle(slots, s => s.Key == "Z0"),
            Z1 = TrySingle(slots, s => s.Key == "Z1"),
            Z2 = TrySingle(slots, s => s.Key == "Z2");

             // Each of these SEM keys must appear exactly once in sems, or the build throws at
             // that lookup.
             SlotExtruderMaterial Z0_SEM = TrySingle(sems, sem => sem.Key == "Z0"),
            Z1_SEM = TrySingle(sems, sem => sem.Key == "Z1"),
            Z2_SEM = TrySingle(sems, sem => sem.Key == "Z2"),
            S0P_SEM = TrySingle(sems, sem => sem.Key == "S0P"),
            S0C_SEM = TrySingle(sems, sem => sem.Key == "S0C"),
            S1P_SEM = TrySingle(sems, sem => sem.Key == "S1P"),
            S1C_SEM = TrySingle(sems, sem => sem.Key == "S1C"),
            Z3_SEM = TrySingle(sems, sem => sem.Key == "Z3");

            // Z3 is required like the other slots, but because it is fetched here, its absence
            // throws only after every SEM lookup above has passed.
            Slot Z3 = TrySingle(slots, s => s.Key == "Z3");

            // Z0P and Z1P are optional in sems. When absent, SingleOrDefault yields null and the
            // null check below skips the slot lookup.
            SlotExtruderMaterial? Z0P_SEM = sems.SingleOrDefault(sem => sem.Key == "Z0P");
            Slot? Z0P = Z0P_SEM != null ? TrySingle(slots, s => s.Key == "Z0P") : null;

            SlotExtruderMaterial? Z1P_SEM = sems.SingleOrDefault(sem => sem.Key == "Z1P");
            Slot? Z1P = Z1P_SEM != null ? TrySingle(slots, s => s.Key == "Z1P") : null;

            // S slots pair with extruders and plastics keyed by Z codes: S0P uses Z0P, S0C uses
            // Z0C, S1P uses Z1P and S1C uses Z1C, while each Z slot uses its own key. A missing
            // extruder or plastic passes null, but two entries with the same key throw.
            var S0P_Total = new SEMPlasticTotal(S0P, extruderPs.Where(ep => ep.Key == "Z0P").SingleOrDefault(),
                plastics.Where(p => p.Key == "Z0P").SingleOrDefault());

             SEMPlasticTotal S0C_Total = new SEMPlasticTotal(S0C, extruderPs.Where(ep => ep.Key == "Z0C").SingleOrDefault(),
                plastics.Where(p => p.Key == "Z0C").SingleOrDefault());

             SEMPlasticTotal S1P_Total = new SEMPlasticTotal(S1P, extruderPs.Where(ep => ep.Key == "Z1P").SingleOrDefault(),
                plastics.Where(p => p.Key == "Z1P").SingleOrDefault());

             SEMPlasticTotal S1C_Total = new SEMPlasticTotal(S1C, extruderPs.Where(ep => ep.Key == "Z1C").SingleOrDefault(),
                plastics.Where(p => p.Key == "Z1C").SingleOrDefault());

             SEMPlasticTotal Z0_Total = new SEMPlasticTotal(Z0, extruderPs.Where(ep => ep.Key == "Z0").SingleOrDefault(),
                plastics.Where(p => p.Key == "Z0").SingleOrDefault());

             SEMPlasticTotal Z1_Total = new SEMPlasticTotal(Z1, extruderPs.Where(ep => ep.Key == "Z1").SingleOrDefault(),
                plastics.Where(p => p.Key == "Z1").SingleOrDefault());

             SEMPlasticTotal Z2_Total = new SEMPlasticTotal(Z2, extruderPs.Where(ep => ep.Key == "Z2").SingleOrDefault(),
                plastics.Where(p => p.Key == "Z2").SingleOrDefault());

             SEMPlasticTotal Z3_Total = new SEMPlasticTotal(Z3, extruderPs.Where(ep => ep.Key == "Z3").SingleOrDefault(),
                plastics.Where(p => p.Key == "Z3").SingleOrDefault());

            // Null unless the Z0P SEM entry exists. Its extruder and composite lookups behave like
            // the plastic ones: null when absent, an exception when duplicated.
            SEMCompositeTotal? semc0P =
                Z0P != null && Z0P_SEM != null ? new SEMCompositeTotal(Z0P,
                extruderCs.Where(ec => ec.Key == "Z0P").SingleOrDefault(),
                composites.Where(c => c.Key == "Z0P").SingleOrDefault()) : null;
            SEMCompositeTotal? semc1P =
                Z1P != null && Z1P_SEM != null ? new SEMCompositeTotal(Z1P,
                extruderCs.Where(ec => ec.Key == "Z1P").SingleOrDefault(),
                composites.Where(c => c.Key == "Z1P").SingleOrDefault()) : null;
            var printerTotal = new PrinterTotal(printer);
            var profileTotal = new ProfileTotal(
                profile, S0P_Total, S0C_Total,
                S1P_Total, S1C_Total,
                Z0_Total,
                Z1_Total, Z2_Total, Z3_Total,
                semc0P,
                semc1P);

            // The same per-slot totals already given to profileTotal are passed in again here
            // beside it.
            SettingsSetTotal settingsSetTotal = new SettingsSetTotal(printerTotal, profileTotal, S0P_Total, S0C_Total,
                 S1P_Total, S1C_Total, Z0_Total, Z1_Total, Z2_Total, Z3_Total, semc0P, semc1P);

            return settingsSetTotal;
        }
    }
}
