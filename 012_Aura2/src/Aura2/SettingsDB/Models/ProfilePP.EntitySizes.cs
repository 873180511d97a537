namespace Aura2.SettingsDB.Models
{
    /// <summary>
    /// The per-role sizes that SessionSet.EntitySizes is built from. Like the other calculated
    /// values of this class they are stored by the calculation steps and read afterwards.
    /// </summary>
    public partial class ProfilePP
    {
        public virtual int Level1ID { get; protected set; }
        public virtual double XYWidth { get; protected set; }
        public virtual double InfillWidthMultiplier { get; protected set; }
        public virtual double LayerHeight { get; protected set; }
        public virtual double Level1LayerHeight { get; protected set; }
        public virtual double InfillZWidth { get; protected set; }
        public virtual double PlasticWidthMultiplier { get; protected set; }
        public virtual double Inset0ZWidth { get; protected set; }
        public virtual double InsetZWidth { get; protected set; }
        public virtual double InsetLayerHeight { get; protected set; }
        public virtual double SupportWidthMultiplier { get; protected set; }
        public virtual double SupportZWidth { get; protected set; }
        public virtual double TopZWidth { get; protected set; }
        public virtual double BottomZWidth { get; protected set; }
        public virtual double OutlineZWidth { get; protected set; }
        public virtual double FiberLayerDensity { get; protected set; }
        public virtual double RaftZWidth { get; protected set; }
        public virtual double IroningZWidth { get; protected set; }
        public virtual double BridgeZWidth { get; protected set; }
        public virtual double FiberWidthMultiplier { get; protected set; }
        public virtual double CellularFiberWidthMultiplier { get; protected set; }
        public virtual double CellularFiberDensity { get; protected set; }
        public virtual double CellularFiberZWidth { get; protected set; }
        public virtual double SeamZWidth { get; protected set; }
        public virtual double TravelWidth { get; protected set; }
        public virtual double TravelWidthMultiplier { get; protected set; }
        public virtual double TravelZWidth { get; protected set; }
        public virtual double CellularZWidth { get; protected set; }
        public virtual double WipeDistance { get; protected set; }
        public virtual double CombingZWidth { get; protected set; }
    }
}
