/*
 * Accumulates printing time split by the kind of extruded entity. Each AddTimeConsumption call
 * adds its delta to TotalAmountTime and to exactly one per-type total. That total is chosen by the
 * first flag found in a fixed order, and IdleConsumption takes anything that matches none of them.
 * The setters are protected, so only this method or a derived class changes the totals. Within
 * this class the per-type totals therefore add up to TotalAmountTime, up to floating-point
 * rounding.
 */
using Aura2.Aura.Models.Enums;
using EntityType = Aura2.SettingsDB.EntityType;
namespace Aura2.Aura.Models.Entities.PrintData; // hash=484a33fa2d045ee43d35ee810c2b9eb1

public class TimeConsumption
{
    /// <summary>
    /// Catch-all bucket that receives a delta only when the entity type has none of the flags
    /// checked in AddTimeConsumption.
    /// </summary>
    public virtual double IdleConsumption { get; protected set; }

    public virtual double Inset0Consumption { get; protected set; }

    public virtual double MicroInfillConsumption { get; protected set; }

    public virtual double GapInfillConsumption { get; protected set; }

    public virtual double InsetXPConsumption { get; protected set; }

    public virtual double InfillSolidPlasticConsumption { get; protected set; }

    public virtual double TopSolidInfillPlasticConsumption { get; protected set; }

    public virtual double TopMostSolidInfillPlasticConsumption { get; protected set; }

    public virtual double TopIntermediateSolidInfillPlasticConsumption { get; protected set; }

    public virtual double BottomSolidInfillPlasticConsumption { get; protected set; }

    public virtual double BottomMostSolidInfillPlasticConsumption { get; protected set; }

    public virtual double BottomIntermediateSolidInfillPlasticConsumption { get; protected set; }

    public virtual double BridgeSolidInfillPlasticConsumption { get; protected set; }

    public virtual double OverhangInfillPlasticConsumption { get; protected set; }

    public virtual double InfillCellularPlasticConsumption { get; protected set; }

    public virtual double InsetXFConsumption { get; protected set; }

    public virtual double InfillCompositeConsumption { get; protected set; }

    public virtual double SupportThinConsumption { get; protected set; }

    public virtual double SupportThickConsumption { get; protected set; }

    public virtual double SupportInterfaceConsumption { get; protected set; }

    public virtual double SupportTransitionConsumption { get; protected set; }

    public virtual double SkirtConsumption { get; protected set; }

    public virtual double BrimConsumption { get; protected set; }

    public virtual double WipeTowerConsumption { get; protected set; }

    public virtual double OverhangMicroInfillConsumption { get; protected set; }

    public virtual double OverhangSolidInfillConsumption { get; protected set; }

    public virtual double FiberPreparationConsumption { get; protected set; }

    /// <summary>
    /// Grows by every delta regardless of entity type, including deltas that end up in
    /// IdleConsumption.
    /// </summary>
    public virtual double TotalAmountTime { get; protected set; }

    /// <summary>
    /// The delta is added without checks, so a negative value lowers the totals and NaN turns
    /// TotalAmountTime and one bucket into NaN. The unit is whatever the caller passes.
    /// </summary>
    public void AddTimeConsumption(double delta, EntityType entityType)
    {
        // This is added before classification so the total counts the delta even when it lands in
        // the idle bucket.
        TotalAmountTime += delta;

        // Order matters because a value carrying several flags is counted only in the first bucket
        // below that matches. For example, a delta of 2.5 with both Inset0 and Skirt set adds 2.5
        // to TotalAmountTime and Inset0Consumption and leaves SkirtConsumption unchanged.
        if (entityType.HasFlag(EntityType.Inset0))
        {
            Inset0Consumption += delta;
            return;
        }
        // HasFlag is true only when every bit of the tested member is set. If a member combines
        // several bits, a value holding only some of them skips that check and falls through to
        // later ones.
        if (entityType.HasFlag(EntityType.MicroInfill))
        { 
            MicroInfillConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.GapInfill))
        { 
            GapInfillConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.InsetXP))
        { 
            InsetXPConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.InfillSolidPlastic))
        { 
            InfillSolidPlasticConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.TopSolidInfillPlastic))
        { 
            TopSolidInfillPlasticConsumption += delta; 
            return; 
        }
        // TopMost and Intermediate are tested after TopSolidInfillPlastic, so a value that also
        // carries TopSolidInfillPlastic is counted there rather than in these finer buckets.
        if (entityType.HasFlag(EntityType.TopSolidInfillPlasticTopMost))
        { 
            TopMostSolidInfillPlasticConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.TopSolidInfillPlasticIntermediate))
        { 
            TopIntermediateSolidInfillPlasticConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.BottomSolidInfillPlastic))
        { 
            BottomSolidInfillPlasticConsumption += delta; 
            return; 
        }
        // Bottom buckets follow the same rule: anything also flagged BottomSolidInfillPlastic has
        // already returned above.
        if (entityType.HasFlag(EntityType.BottomSolidInfillPlasticBottomMost))
        { 
            BottomMostSolidInfillPlasticConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.BottomSolidInfillPlasticIntermediate))
        { 
            BottomIntermediateSolidInfillPlasticConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.BridgeSolidInfillPlastic))
        { 
            BridgeSolidInfillPlasticConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.OverhangInfillPlastic))
        { 
            OverhangInfillPlasticConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.InfillCellularPlastic))
        { 
            InfillCellularPlasticConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.InsetXF))
        { 
            InsetXFConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.InfillComposite))
        { 
            InfillCompositeConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.SupportThin))
        { 
            SupportThinConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.SupportThick))
        { 
            SupportThickConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.SupportInterface))
        { 
            SupportInterfaceConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.SupportTransition))
        { 
            SupportTransitionConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.Skirt))
        { 
            SkirtConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.Brim))
        { 
            BrimConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.WipeTower))
        { 
            WipeTowerConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.OverhangMicroInfill))
        { 
            OverhangMicroInfillConsumption += delta; 
            return; 
        }
        if (entityType.HasFlag(EntityType.OverhangSolidInfill))
        { 
            OverhangSolidInfillConsumption += delta; 
            return; 
        }
        // This is the last flag tested, so a value matching none of the checks reaches the idle
        // bucket below.
        if (entityType.HasFlag(EntityType.FiberPreparation))
        { 
            FiberPreparationConsumption += delta; 
            return; 
        }

        // Reached only when no earlier check returned.
        IdleConsumption += delta;
    }

}
