/*
 * Tallies the plastic and fiber a print extrudes, both as running totals and split into one bucket
 * per kind of printed entity. Callers pass each extrusion step to one of the two public add
 * methods. Each add method forwards the step to the base Consumption and adds it to the matching
 * total. For positive amounts, it then routes the step to a bucket by testing EntityType flags in
 * a fixed order. The getters walk the same order to read a bucket back, and two helper-free totals
 * subtract the support, skirt, brim, wipe tower and fiber preparation buckets from the running
 * totals.
 */
namespace Aura2.Aura.Models.Entities.PrintData
{
    using Enums;

    /// <summary>
    /// Keeps per-entity plastic and fiber counters on top of the base Consumption. Every amount is
    /// a plain double that only grows or shrinks through the add methods below.
    /// </summary>
    public class EntityConsumption : Consumption
    {
        #region Properties

        /// <summary>
        /// Net plastic total. Every delta is added, including zero and negative ones, so it can
        /// fall below the sum of the entity buckets, which only take positive amounts. The private
        /// setter means only AddExtrusionAmountPlastic changes it.
        /// </summary>
        public double PrintedAmountPlastic { get; private set; }
        /// <summary>
        /// Net fiber total, kept the same way as the plastic one and changed only by
        /// AddExtrusionAmountFiber.
        /// </summary>
        public double PrintedAmountFiber { get; private set; }
        /// <summary>
        /// Per-entity buckets. Being protected virtual, a subclass can override any of them to
        /// change where an amount is stored; the add and get methods reach the counters only
        /// through these properties. The Idle pair collects amounts whose EntityType matches none
        /// of the tested flags.
        /// </summary>
        protected virtual double IdlePlasticConsumption { get; set; }
        protected virtual double IdleFiberConsumption { get; set; }
        protected virtual double Inset0Consumption { get; set; }
        protected virtual double MicroInfillConsumption { get; set; }
        protected virtual double GapInfillConsumption { get; set; }
        protected virtual double InsetXPConsumption { get; set; }
        /// <summary>
        /// The top, bottom, bridge and overhang-infill plastic buckets are filled and read only by
        /// the entity methods. They are not subtracted in the helper-free totals, so they stay
        /// inside those results.
        /// </summary>
        protected virtual double InfillSolidPlasticConsumption { get; set; }
        protected virtual double TopSolidInfillPlasticConsumption { get; set; }
        protected virtual double TopMostSolidInfillPlasticConsumption { get; set; }
        protected virtual double TopIntermediateSolidInfillPlasticConsumption { get; set; }
        protected virtual double BottomSolidInfillPlasticConsumption { get; set; }
        protected virtual double BottomMostSolidInfillPlasticConsumption { get; set; }
        protected virtual double BottomIntermediateSolidInfillPlasticConsumption { get; set; }
        protected virtual double BridgeSolidInfillPlasticConsumption { get; set; }
        protected virtual double OverhangInfillPlasticConsumption { get; set; }
        protected virtual double InfillCellularPlasticConsumption { get; set; }
        protected virtual double InsetXFPlasticConsumption { get; set; }
        /// <summary>
        /// With FiberPreparationFiber and IdleFiber, these are the only buckets that fiber is ever
        /// routed to.
        /// </summary>
        protected virtual double InsetXFFiberConsumption { get; set; }
        protected virtual double InfillCompositeFiberConsumption { get; set; }
        protected virtual double InfillCompositePlasticConsumption { get; set; }
        protected virtual double SupportThinConsumption { get; set; }
        protected virtual double SupportThickConsumption { get; set; }
        protected virtual double SupportInterfaceConsumption { get; set; }
        protected virtual double SupportTransitionConsumption { get; set; }
        protected virtual double SkirtConsumption { get; set; }
        protected virtual double BrimConsumption { get; set; }
        protected virtual double WipeTowerConsumption { get; set; }
        protected virtual double OverhangMicroInfillConsumption { get; set; }
        protected virtual double OverhangSolidInfillConsumption { get; set; }
        protected virtual double FiberPreparationPlasticConsumption { get; set; }
        protected virtual double FiberPreparationFiberConsumption { get; set; }

        #endregion Properties

        public virtual void AddExtrusionAmountPlastic(double delta, EntityType entityType)
        {
            // The base call comes first, so the base Consumption sees every delta whatever its
            // sign or entity.
            base.AddExtrusionAmountPlastic(delta);

            PrintedAmountPlastic += delta;

            // Only positive deltas are attributed to an entity. Example: +10 and then -2 for a
            // Brim move leave PrintedAmountPlastic at 8 but BrimConsumption at 10.
            if (delta > 0)
            {
                AddPlasticToEntity(delta, entityType);
            }
        }

        public virtual void AddExtrusionAmountFiber(double delta, EntityType entityType)
        {
            base.AddExtrusionAmountFiber(delta);

            // As with plastic, the total is updated before the sign test, so a negative fiber
            // delta lowers it without touching any bucket.
            PrintedAmountFiber += delta;

            if (delta > 0)
            {
                AddCompositeToEntity(delta, entityType);
            }
        }

        /// <summary>
        /// Adds a positive plastic amount to exactly one bucket. The first flag in this chain that
        /// entityType contains wins, so a value carrying several flags is never split; a value with
        /// both External0 and Gap set lands only in Inset0Consumption. The order must stay
        /// identical to GetPlasticConsumptionByEntity, or an amount would be stored in one bucket
        /// and read from another.
        /// </summary>
        protected virtual void AddPlasticToEntity(double delta, EntityType entityType)
        {
            if (entityType.HasFlag(EntityType.External0))
            {
                Inset0Consumption += delta;
            }

            else if (entityType.HasFlag(EntityType.Internal0))
            {
                // Internal0 is counted in the InsetXP bucket; there is no separate Internal0
                // counter.
                InsetXPConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.Gap))
            {
                GapInfillConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.InfillXP))
            {
                // InfillXP feeds MicroInfillConsumption.
                MicroInfillConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.Infill))
            {
                InfillSolidPlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.TopSolid))
            {
                TopSolidInfillPlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.TopMostSolid))
            {
                TopMostSolidInfillPlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.TopIntermediateSolid))
            {
                TopIntermediateSolidInfillPlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.BottomSolid))
            {
                BottomSolidInfillPlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.BottomMostSolid))
            {
                BottomMostSolidInfillPlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.BottomIntermediateSolid))
            {
                BottomIntermediateSolidInfillPlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.BridgeSkin))
            {
                BridgeSolidInfillPlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.OverhangInfill))
            {
                OverhangInfillPlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.InfillComposite))
            {
                // InfillComposite is tested before InfillXF. A value with both flags therefore
                // counts its plastic here, while its fiber still reaches
                // InfillCompositeFiberConsumption through the InfillXF test in
                // AddCompositeToEntity.
                InfillCompositePlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.InfillXF))
            {
                // InfillXF plastic goes to the cellular bucket, whereas the fiber side uses the
                // same InfillXF flag for its composite fiber bucket.
                InfillCellularPlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.InternalXF0))
            {
                InsetXFPlasticConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.SupportThin))
            {
                SupportThinConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.SupportThick))
            {
                SupportThickConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.SupportInterface))
            {
                SupportInterfaceConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.SupportTransition))
            {
                SupportTransitionConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.Skirt))
            {
                SkirtConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.Brim))
            {
                BrimConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.WipeTower))
            {
                WipeTowerConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.OverhangInfillFibers))
            {
                OverhangMicroInfillConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.OverhangInfillFibersSolid))
            {
                OverhangSolidInfillConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.FiberPreparation))
            {
                FiberPreparationPlasticConsumption += delta;
            }

            else
            {
                // Fallback for any value that matched none of the flags above.
                IdlePlasticConsumption += delta;
            }
        }

        /// <summary>
        /// Fiber routing only distinguishes InfillXF, InternalXF0 and FiberPreparation, in that
        /// order. Every other entity, InfillComposite included, lands in IdleFiberConsumption.
        /// </summary>
        protected virtual void AddCompositeToEntity(double delta, EntityType entityType)
        {
            if (entityType.HasFlag(EntityType.InfillXF))
            {
                InfillCompositeFiberConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.InternalXF0))
            {
                InsetXFFiberConsumption += delta;
            }

            else if (entityType.HasFlag(EntityType.FiberPreparation))
            {
                FiberPreparationFiberConsumption += delta;
            }

            else
            {
                IdleFiberConsumption += delta;
            }
        }

        /// <summary>
        /// Returns the bucket that AddPlasticToEntity would write for the same entityType, using
        /// the same first-match order. A combined flag value therefore reports only its first
        /// matching bucket, not a sum, and an unmatched value returns IdlePlasticConsumption.
        /// </summary>
        public virtual double GetPlasticConsumptionByEntity(EntityType entityType)
        {
            if (entityType.HasFlag(EntityType.External0))
            {
                return Inset0Consumption;
            }

            if (entityType.HasFlag(EntityType.Internal0))
            {
                return InsetXPConsumption;
            }

            if (entityType.HasFlag(EntityType.Gap))
            {
                return GapInfillConsumption;
            }

            if (entityType.HasFlag(EntityType.InfillXP))
            {
                return MicroInfillConsumption;
            }

            if (entityType.HasFlag(EntityType.Infill))
            {
                return InfillSolidPlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.TopSolid))
            {
                return TopSolidInfillPlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.TopMostSolid))
            {
                return TopMostSolidInfillPlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.TopIntermediateSolid))
            {
                return TopIntermediateSolidInfillPlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.BottomSolid))
            {
                return BottomSolidInfillPlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.BottomMostSolid))
            {
                return BottomMostSolidInfillPlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.BottomIntermediateSolid))
            {
                return BottomIntermediateSolidInfillPlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.BridgeSkin))
            {
                return BridgeSolidInfillPlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.OverhangInfill))
            {
                return OverhangInfillPlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.InfillComposite))
            {
                return InfillCompositePlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.InfillXF))
            {
                return InfillCellularPlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.InternalXF0))
            {
                return InsetXFPlasticConsumption;
            }

            if (entityType.HasFlag(EntityType.SupportThin))
            {
                return SupportThinConsumption;
            }

            if (entityType.HasFlag(EntityType.SupportThick))
            {
                return SupportThickConsumption;
            }

            if (entityType.HasFlag(EntityType.SupportInterface))
            {
                return SupportInterfaceConsumption;
            }

            if (entityType.HasFlag(EntityType.SupportTransition))
            {
                return SupportTransitionConsumption;
            }

            if (entityType.HasFlag(EntityType.Skirt))
            {
                return SkirtConsumption;
            }

            if (entityType.HasFlag(EntityType.Brim))
            {
                return BrimConsumption;
            }

            if (entityType.HasFlag(EntityType.WipeTower))
            {
                return WipeTowerConsumption;
            }

            if (entityType.HasFlag(EntityType.OverhangInfillFibers))
            {
                return OverhangMicroInfillConsumption;
            }

            if (entityType.HasFlag(EntityType.OverhangInfillFibersSolid))
            {
                return OverhangSolidInfillConsumption;
            }

            if (entityType.HasFlag(EntityType.FiberPreparation))
            {
                return FiberPreparationPlasticConsumption;
            }

            return IdlePlasticConsumption;
        }

        /// <summary>
        /// Mirrors the order of AddCompositeToEntity, so each entityType reads back the fiber
        /// bucket it was written to; anything unmatched reads IdleFiberConsumption.
        /// </summary>
        public virtual double GetFiberConsumptionByEntity(EntityType entityType)
        {
            if (entityType.HasFlag(EntityType.InfillXF))
            {
                return InfillCompositeFiberConsumption;
            }

            if (entityType.HasFlag(EntityType.InternalXF0))
            {
                return InsetXFFiberConsumption;
            }

            if (entityType.HasFlag(EntityType.FiberPreparation))
            {
                return FiberPreparationFiberConsumption;
            }

            return IdleFiberConsumption;
        }

        /// <summary>
        /// Net plastic minus the eight helper buckets: four support kinds, skirt, brim, wipe tower
        /// and fiber preparation. The buckets hold only positive deltas while PrintedAmountPlastic
        /// is net. With deltas +50 Infill, +10 Brim and -2 Brim, the result is 58 - 10 = 48.
        /// </summary>
        public virtual double GetComsumptionPlasticWithoutHelpers()
        {
            return PrintedAmountPlastic - SupportThinConsumption - SupportThickConsumption -
                   SupportInterfaceConsumption - SupportTransitionConsumption - SkirtConsumption - BrimConsumption -
                   WipeTowerConsumption - FiberPreparationPlasticConsumption;
        }

        /// <summary>
        /// Example: fiber deltas of +30 InfillXF and +4 FiberPreparation give 34 - 4 = 30. Idle and
        /// inset fiber stay in the result.
        /// </summary>
        public virtual double GetComsumptionFiberWithoutHelpers()
        {
            return PrintedAmountFiber - FiberPreparationFiberConsumption;
        }

        #region PrivateClass

        /// <summary>
        /// Each property returns the text of the same-named member of EntityConsumption: two
        /// methods and twenty-three bucket properties. The strings are literals, so renaming a
        /// member leaves them unchanged. The top, bottom, bridge and overhang-infill plastic
        /// buckets have no entry here.
        /// </summary>
        public static class PrivateClass
        {
            public static string AddPlasticToEntity => "AddPlasticToEntity";
            public static string AddCompositeToEntity => "AddCompositeToEntity";
            public static string IdlePlasticConsumption => "IdlePlasticConsumption";
            public static string IdleFiberConsumption => "IdleFiberConsumption";
            public static string Inset0Consumption => "Inset0Consumption";
            public static string MicroInfillConsumption => "MicroInfillConsumption";
            public static string GapInfillConsumption => "GapInfillConsumption";
            public static string InsetXPConsumption => "InsetXPConsumption";
            public static string InfillSolidPlasticConsumption => "InfillSolidPlasticConsumption";
            public static string InfillCellularPlasticConsumption => "InfillCellularPlasticConsumption";
            public static string InsetXFPlasticConsumption => "InsetXFPlasticConsumption";
            public static string InsetXFFiberConsumption => "InsetXFFiberConsumption";
            public static string InfillCompositeFiberConsumption => "InfillCompositeFiberConsumption";
            public static string InfillCompositePlasticConsumption => "InfillCompositePlasticConsumption";
            public static string SupportThinConsumption => "SupportThinConsumption";
            public static string SupportThickConsumption => "SupportThickConsumption";
            public static string SupportInterfaceConsumption => "SupportInterfaceConsumption";
            public static string SupportTransitionConsumption => "SupportTransitionConsumption";
            public static string SkirtConsumption => "SkirtConsumption";
            public static string BrimConsumption => "BrimConsumption";
            public static string WipeTowerConsumption => "WipeTowerConsumption";
            public static string OverhangMicroInfillConsumption => "OverhangMicroInfillConsumption";
            public static string OverhangSolidInfillConsumption => "OverhangSolidInfillConsumption";
            public static string FiberPreparationPlasticConsumption => "FiberPreparationPlasticConsumption";
            public static string FiberPreparationFiberConsumption => "FiberPreparationFiberConsumption";
        }
        #endregion
    }
}
