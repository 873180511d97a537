/*
 * Keeps the live state of one printer slot while a print is processed: slicing type, index,
 * feeders, X/Y/Z offsets, temperature and an EntityConsumption counter. Each public constructor
 * creates a fresh counter. A Plastic slot gets only a plastic feeder; a Composite slot gets a
 * plastic and a fiber feeder, both resolved like the slot index. The update and reset methods
 * change the counter through helper classes, and the fiber ones do nothing when no fiber feeder
 * exists. The members near the end only forward to the core members.
 */
using Aura2.Aura.Models.Entities.Total;
using Aura2.Aura.Models.Enums;

namespace Aura2.Aura.Models.Entities.PrintData;

public class SlotData
{
    private readonly SlotSlicingType axrq;
    private readonly int axrr;
    private readonly FeederData axrs;
    private readonly FeederData axrt;
    private readonly double axru;
    private readonly double axrv;
    private readonly double axrw;
    private int axrx;
    /// <summary>
    /// The reference never changes, but the object it points to accumulates extrusion through the
    /// Update and Reset methods.
    /// </summary>
    private readonly EntityConsumption axry;

    public SlotSlicingType SlicingType
    {
        get { return axrq; }
    }

    public virtual int Index
    {
        get { return axrr; }
    }

    public virtual FeederData PlasticFeeder
    {
        get { return axrs; }
    }

    public virtual FeederData FiberFeeder
    {
        get { return axrt; }
    }

    public double OffsetX
    {
        get { return axru; }
    }

    public double OffsetY
    {
        get { return axrv; }
    }

    public double OffsetZ
    {
        get { return axrw; }
    }

    public virtual int Temperature
    {
        get { return axrx; }
        protected set { axrx = value; }
    }

    public virtual EntityConsumption Consumption
    {
        get { return axry; }
    }

    /// <summary>
    /// Leaves both feeders and Consumption null, so resets and fiber updates skip unless a subclass
    /// overrides the virtual feeder or Consumption properties.
    /// </summary>
    protected SlotData() { }

    public SlotData(SEMPlasticTotal sem)
    {
        // The slot index and the plastic feeder's index come from the same feeder source.
        // FiberFeeder stays null, which makes the fiber update and reset calls no-ops for this
        // slot.
        axrr = FeederIndexResolver.csna(PlasticFeederSource.csmy(sem));
        axrs = new FeederData(FeederIndexResolver.csna(PlasticFeederSource.csmy(sem)), FeederType.Plastic);
        axry = new EntityConsumption();
        // Y and Z come from differently named readers of the same bwsx result; each assignment
        // writes its own field, so their order does not matter.
        axrv = FiberOffsetReader.ctfu(SingletonHolder1724.bwsx(sem));
        axrw = PlasticOffsetReader.ctfw(SingletonHolder1724.bwsx(sem));
        axru = OffsetXReader.ctfs(SingletonHolder1724.bwsx(sem));
        axrq = SlotSlicingType.Plastic;
    }

    public SlotData(SEMCompositeTotal sem)
    {
        var a = CompositeFeederSource.csne(sem);
        axrr = FeederIndexResolver.csna(a);
        axry = new EntityConsumption();
        axru = CompositeOffsetXReader.ctfy(SingletonHolder1764.bwtf(sem));
        axrw = CompositeOffsetZReader.ctgc(SingletonHolder1764.bwtf(sem));
        axrq = SlotSlicingType.Composite;
        // Both feeders take their index from the same source as the slot index and differ only in
        // FeederType.
        axrs = new FeederData(FeederIndexResolver.csna(CompositeFeederSource.csne(sem)), FeederType.Plastic);
        axrt = new FeederData(FeederIndexResolver.csna(CompositeFeederSource.csne(sem)), FeederType.Fiber);
        axrv = CompositeOffsetYReader.ctga(SingletonHolder1764.bwtf(sem));
    }

    public SlotData(int slotIndex, SlotSlicingType slotSlicingType, double offsetX, double offsetY, double offsetZ)
    {
        axrr = slotIndex;
        axry = new EntityConsumption();
        axrq = slotSlicingType;
        var slicingType = SlicingType;
        // Example: slot 2 as Composite gets feeders (2, Plastic) and (2, Fiber); a slicing type
        // outside these two cases leaves both feeders null.
        switch (slicingType)
        {
            case SlotSlicingType.Plastic:
                axrs = new FeederData(slotIndex, FeederType.Plastic);
                break;
            case SlotSlicingType.Composite:
                axrs = new FeederData(slotIndex, FeederType.Plastic);
                axrt = new FeederData(slotIndex, FeederType.Fiber);
                break;
        }

        axru = offsetX;
        axrv = offsetY;
        axrw = offsetZ;
    }

    public void UpdatePlasticExtrusion(double delta)
    {
        // Unlike the fiber update, this has no feeder check, so the counter changes even when
        // PlasticFeeder is null.
        PlasticExtrusionUpdater.csyq(Consumption, delta);
    }

    public void UpdateFiberExtrusion(double delta)
    {
        if (FiberFeeder != null)
        {
            FiberExtrusionUpdater.csyy(Consumption, delta);
        }
    }

    /// <summary>
    /// Passes the entity type on to a different updater from the one the untyped overload uses.
    /// </summary>
    public void UpdatePlasticExtrusion(double delta, EntityType entityType)
    {
        PlasticExtrusionTypeUpdater.ctgi(Consumption, delta, entityType);
    }

    public void UpdateFiberExtrusion(double delta, EntityType entityType)
    {
        if (FiberFeeder != null)
        {
            FiberExtrusionTypeUpdater.ctgk(Consumption, delta, entityType);
        }
    }

    public void ResetFiberExtrusion()
    {
        if (FiberFeeder != null)
        {
            SingletonHolder1694.bwsr(Consumption);
        }
    }

    public void ResetPlasticExtrusion()
    {
        if (PlasticFeeder != null)
        {
            SingletonHolder1684.bwsp(Consumption);
        }
    }

    /// <summary>
    /// Virtual, so subclasses can act on a temperature change. The value is stored with no range
    /// check.
    /// </summary>
    // The names the post-processors use for the members above.
    public int SlotIndex => Index;
    public SlotSlicingType SlotSlicing => SlicingType;
    public double XYAxesModelTranslationXmm => OffsetX;
    public double XYAxesModelTranslationYmm => OffsetY;
    public double XYAxesModelTranslationZmm => OffsetZ;

    /// <summary>
    /// Plastic (First) and fiber (Second) extruded since the last reset, as an absolute E axis reads.
    /// </summary>
    public (double First, double Second) ExtrudedLength => (Consumption.ExtrusionAmountPlastic, Consumption.ExtrusionAmountFiber);

    /// <summary>
    /// The multiplier scales the delta before it reaches the counter: deltaMM 2.5 with multiplier
    /// 0.9 adds 2.25. Second and Secondary go through the fiber guard, so on a plastic slot they
    /// change nothing.
    /// </summary>
    public void AddFirstExtrusion(double deltaMM, double multiplier = 1) => UpdatePlasticExtrusion(deltaMM * multiplier);
    public void AddSecondExtrusion(double deltaMM, double multiplier = 1) => UpdateFiberExtrusion(deltaMM * multiplier);
    public void ResetFirstExtrusion() => ResetPlasticExtrusion();
    public void ResetSecondExtrusion() => ResetFiberExtrusion();
    public int ExtruderId => Index;
    public (double X, double Y, double Z) Offset => (OffsetX, OffsetY, OffsetZ);
    /// <summary>
    /// Same pair as ExtrudedLength under different tuple element names; both read the counter at
    /// the moment of the call.
    /// </summary>
    public (double Primary, double Secondary) Extruded => (Consumption.ExtrusionAmountPlastic, Consumption.ExtrusionAmountFiber);
    public void AddPrimary(double deltaMM, double multiplier = 1) => UpdatePlasticExtrusion(deltaMM * multiplier);
    public void AddSecondary(double deltaMM, double multiplier = 1) => UpdateFiberExtrusion(deltaMM * multiplier);
    public void ResetPrimary() => ResetPlasticExtrusion();
    public void ResetSecondary() => ResetFiberExtrusion();

    /// <summary>
    /// Assigns through the virtual Temperature property, so a subclass overriding that property
    /// sees the change too.
    /// </summary>
    public virtual void UpdateTemperature(int temperature)
    {
        Temperature = temperature;
    }
}
