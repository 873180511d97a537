/*
 * Holds one record of named values in which each editable value is kept twice: a base value and an
 * optional pending override, where null means no change is pending. New records come from Create,
 * which takes a fresh Guid and fills every base value from the DefaultValue entries returned by
 * CompositeLimits.Get. Stored records are rebuilt through the full constructor with their
 * overrides exactly as given. Callers edit by writing the override properties. FixChanges then
 * copies each override that is set onto its base value and calls ResetChanges, which clears all
 * overrides, while calling ResetChanges alone discards pending edits. Id, Edition and
 * IsBelmetoApproved are fixed once construction ends.
 */
namespace Aura2.Aura.Models.Entities
{
    /// <summary>
    /// Every base member except Id, Edition, IsBelmetoApproved and Version has a partner with the
    /// same name plus Over and the same type, made nullable for value types. That lets the absence
    /// of an override be told apart from an override of zero or false. Every member except Edition
    /// is virtual, and the code below reads and writes through the properties rather than the
    /// fields (the id alone goes to its field). Those calls therefore reach any derived override of
    /// an accessor.
    /// </summary>
    public class Composite: Aura2.Aura.Models.Entities.ISetting, Aura2.Aura.Models.Entities.IMaterial
    {
        /// <summary>
        /// Readonly, so only a constructor can assign it. The full constructor takes it from the
        /// caller, the private constructor takes it from the Guid that Create generates, and the
        /// protected constructor leaves it at the type's default.
        /// </summary>
        private readonly System.Guid id;
        /// <summary>
        /// Backs Edition, whose only setter is a private init accessor, so the value cannot change
        /// once construction and any object initializer have finished.
        /// </summary>
        private readonly Aura2.Aura.Models.Enums.Edition edition;
        /// <summary>
        /// Readonly and written only through the private init accessor of IsBelmetoApproved, so its
        /// value is fixed by whichever constructor or initializer created the instance.
        /// </summary>
        private readonly bool isBelmetoApproved;
        /// <summary>
        /// Unlike the three fields above it is not readonly, so the public Version setter can
        /// change it at any time after construction.
        /// </summary>
        private int version;
        /// <summary>
        /// Base value that FixChanges overwrites whenever nameOver is not null.
        /// </summary>
        private string name;
        /// <summary>
        /// For string pairs, null is the only state that means no override, because FixChanges
        /// tests with != null. Any other string is applied. Example: Name "A" with NameOver "B"
        /// ends as Name "B" and NameOver null after FixChanges, while NameOver null leaves Name
        /// "A".
        /// </summary>
        private string nameOver;
        private string fiberName;
        private string fiberNameOver;
        private string fiberType;
        private string fiberTypeOver;
        private string fiberManufacturer;
        private string fiberManufacturerOver;
        private string plasticName;
        private string plasticNameOver;
        private string plasticType;
        private string plasticTypeOver;
        private string plasticManufacturer;
        private string plasticManufacturerOver;
        private string color;
        private string colorOver;
        private double fiberDiameter;
        /// <summary>
        /// Value-type partners use Nullable and are applied when HasValue is true, so an override
        /// of 0.0 still replaces the base. Example: FiberDiameter 1.75 with FiberDiameterOver 0.0
        /// becomes FiberDiameter 0.0 after FixChanges, while FiberDiameterOver null leaves 1.75.
        /// </summary>
        private System.Nullable<double> fiberDiameterOver;
        private double plasticDiameter;
        private System.Nullable<double> plasticDiameterOver;
        private double extrusionMultiplierP;
        private System.Nullable<double> extrusionMultiplierPOver;
        private int temperaturePrint;
        private System.Nullable<int> temperaturePrintOver;
        private bool enablePreheat;
        /// <summary>
        /// Three states: null leaves enablePreheat as it is, while false and true are both applied.
        /// Example: EnablePreheat true with EnablePreheatOver false ends as false after FixChanges,
        /// and with EnablePreheatOver null it stays true.
        /// </summary>
        private System.Nullable<bool> enablePreheatOver;
        private int temperaturePreheat;
        private System.Nullable<int> temperaturePreheatOver;
        private int bedTemperature;
        private System.Nullable<int> bedTemperatureOver;
        private int chamberTemperature;
        private System.Nullable<int> chamberTemperatureOver;
        private int temperatureWait;
        private System.Nullable<int> temperatureWaitOver;
        private double firstLayersHeight;
        private System.Nullable<double> firstLayersHeightOver;
        private int temperatureOnFLs;
        private System.Nullable<int> temperatureOnFLsOver;
        private int bedTemperatureOnFLs;
        private System.Nullable<int> bedTemperatureOnFLsOver;
        private bool enablePrintCooling;
        /// <summary>
        /// Same three states as enablePreheatOver: null keeps enablePrintCooling, and false or true
        /// replaces it on the next FixChanges.
        /// </summary>
        private System.Nullable<bool> enablePrintCoolingOver;
        private int regularFanSpeed;
        private System.Nullable<int> regularFanSpeedOver;
        private double firstLayersFanHeight;
        private System.Nullable<double> firstLayersFanHeightOver;
        private int firstLayersFanSpeed;
        private System.Nullable<int> firstLayersFanSpeedOver;
        private double retractionLengthOnTravel;
        private System.Nullable<double> retractionLengthOnTravelOver;
        private double retractionLengthOnToolChange;
        private System.Nullable<double> retractionLengthOnToolChangeOver;
        private int extrusionSpeedP;
        private System.Nullable<int> extrusionSpeedPOver;
        private double extraLengthP;
        private System.Nullable<double> extraLengthPOver;
        private double extraLengthPOnToolChange;
        private System.Nullable<double> extraLengthPOnToolChangeOver;
        private int retractionSpeed;
        private System.Nullable<int> retractionSpeedOver;
        private int extrusionSpeedF;
        private System.Nullable<int> extrusionSpeedFOver;
        private double zHopF;
        private System.Nullable<double> zHopFOver;
        private double zHopFPauseAdhesion;
        private System.Nullable<double> zHopFPauseAdhesionOver;
        private double finishIroningDistance;
        private System.Nullable<double> finishIroningDistanceOver;
        private double linearDensity;
        private System.Nullable<double> linearDensityOver;
        private double costPerSpool;
        private System.Nullable<double> costPerSpoolOver;
        private double fiberSpoolLength;
        private System.Nullable<double> fiberSpoolLengthOver;
        private double primingLineHeight;
        private System.Nullable<double> primingLineHeightOver;
        private double plasticDensity;
        private System.Nullable<double> plasticDensityOver;
        private double plasticCostPerSpool;
        private System.Nullable<double> plasticCostPerSpoolOver;
        private double plasticSpoolWeight;
        private System.Nullable<double> plasticSpoolWeightOver;
        private string description;
        /// <summary>
        /// This is the last pair, handled like the other string pairs and applied only when not
        /// null. It also comes last in the constructor's parameters, in FixChanges, in ResetChanges
        /// and in OverPropertyNames.
        /// </summary>
        private string descriptionOver;
        /// <summary>
        /// Expression-bodied and virtual, so a derived type can change what the getter returns
        /// while the stored field itself stays fixed.
        /// </summary>
        public virtual System.Guid Id => this.id;
        /// <summary>
        /// Not virtual, unlike every other property here, so a derived type cannot replace its
        /// getter.
        /// </summary>
        public Aura2.Aura.Models.Enums.Edition Edition
        {
            get => this.edition;
            private init => this.edition = value;
        }
        /// <summary>
        /// A derived type can override the getter but cannot set the value, because a private init
        /// accessor is reachable only from code inside Composite.
        /// </summary>
        public virtual bool IsBelmetoApproved
        {
            get => this.isBelmetoApproved;
            private init => this.isBelmetoApproved = value;
        }
        /// <summary>
        /// Virtual with a public setter. Of the members outside the override scheme, it is the only
        /// one callers can change after construction.
        /// </summary>
        public virtual int Version
        {
            get => this.version;
            set => this.version = value;
        }
        /// <summary>
        /// Like every base and override property below, this passes straight to its field with no
        /// check of range, null or length, so whatever is assigned is stored unchanged.
        /// </summary>
        public virtual string Name
        {
            get => this.name;
            set => this.name = value;
        }
        /// <summary>
        /// Writing this only records a pending change. Name keeps its old value until FixChanges
        /// copies this across, and ResetChanges discards it instead.
        /// </summary>
        public virtual string NameOver
        {
            get => this.nameOver;
            set => this.nameOver = value;
        }
        public virtual string FiberName
        {
            get => this.fiberName;
            set => this.fiberName = value;
        }
        public virtual string FiberNameOver
        {
            get => this.fiberNameOver;
            set => this.fiberNameOver = value;
        }
        public virtual string FiberType
        {
            get => this.fiberType;
            set => this.fiberType = value;
        }
        public virtual string FiberTypeOver
        {
            get => this.fiberTypeOver;
            set => this.fiberTypeOver = value;
        }
        public virtual string FiberManufacturer
        {
            get => this.fiberManufacturer;
            set => this.fiberManufacturer = value;
        }
        public virtual string FiberManufacturerOver
        {
            get => this.fiberManufacturerOver;
            set => this.fiberManufacturerOver = value;
        }
        public virtual string PlasticName
        {
            get => this.plasticName;
            set => this.plasticName = value;
        }
        public virtual string PlasticNameOver
        {
            get => this.plasticNameOver;
            set => this.plasticNameOver = value;
        }
        public virtual string PlasticType
        {
            get => this.plasticType;
            set => this.plasticType = value;
        }
        public virtual string PlasticTypeOver
        {
            get => this.plasticTypeOver;
            set => this.plasticTypeOver = value;
        }
        public virtual string PlasticManufacturer
        {
            get => this.plasticManufacturer;
            set => this.plasticManufacturer = value;
        }
        public virtual string PlasticManufacturerOver
        {
            get => this.plasticManufacturerOver;
            set => this.plasticManufacturerOver = value;
        }
        public virtual string Color
        {
            get => this.color;
            set => this.color = value;
        }
        public virtual string ColorOver
        {
            get => this.colorOver;
            set => this.colorOver = value;
        }
        public virtual double FiberDiameter
        {
            get => this.fiberDiameter;
            set => this.fiberDiameter = value;
        }
        public virtual System.Nullable<double> FiberDiameterOver
        {
            get => this.fiberDiameterOver;
            set => this.fiberDiameterOver = value;
        }
        public virtual double PlasticDiameter
        {
            get => this.plasticDiameter;
            set => this.plasticDiameter = value;
        }
        public virtual System.Nullable<double> PlasticDiameterOver
        {
            get => this.plasticDiameterOver;
            set => this.plasticDiameterOver = value;
        }
        public virtual double ExtrusionMultiplierP
        {
            get => this.extrusionMultiplierP;
            set => this.extrusionMultiplierP = value;
        }
        public virtual System.Nullable<double> ExtrusionMultiplierPOver
        {
            get => this.extrusionMultiplierPOver;
            set => this.extrusionMultiplierPOver = value;
        }
        /// <summary>
        /// Plain int with no bounds. A negative or very large value is stored as given, and
        /// FixChanges copies TemperaturePrintOver across without conversion when it has a value.
        /// </summary>
        public virtual int TemperaturePrint
        {
            get => this.temperaturePrint;
            set => this.temperaturePrint = value;
        }
        /// <summary>
        /// A value of 0 counts as set, because FixChanges checks HasValue and not the number
        /// itself.
        /// </summary>
        public virtual System.Nullable<int> TemperaturePrintOver
        {
            get => this.temperaturePrintOver;
            set => this.temperaturePrintOver = value;
        }
        public virtual bool EnablePreheat
        {
            get => this.enablePreheat;
            set => this.enablePreheat = value;
        }
        public virtual System.Nullable<bool> EnablePreheatOver
        {
            get => this.enablePreheatOver;
            set => this.enablePreheatOver = value;
        }
        public virtual int TemperaturePreheat
        {
            get => this.temperaturePreheat;
            set => this.temperaturePreheat = value;
        }
        public virtual System.Nullable<int> TemperaturePreheatOver
        {
            get => this.temperaturePreheatOver;
            set => this.temperaturePreheatOver = value;
        }
        public virtual int BedTemperature
        {
            get => this.bedTemperature;
            set => this.bedTemperature = value;
        }
        public virtual System.Nullable<int> BedTemperatureOver
        {
            get => this.bedTemperatureOver;
            set => this.bedTemperatureOver = value;
        }
        public virtual int ChamberTemperature
        {
            get => this.chamberTemperature;
            set => this.chamberTemperature = value;
        }
        public virtual System.Nullable<int> ChamberTemperatureOver
        {
            get => this.chamberTemperatureOver;
            set => this.chamberTemperatureOver = value;
        }
        public virtual int TemperatureWait
        {
            get => this.temperatureWait;
            set => this.temperatureWait = value;
        }
        public virtual System.Nullable<int> TemperatureWaitOver
        {
            get => this.temperatureWaitOver;
            set => this.temperatureWaitOver = value;
        }
        public virtual double FirstLayersHeight
        {
            get => this.firstLayersHeight;
            set => this.firstLayersHeight = value;
        }
        public virtual System.Nullable<double> FirstLayersHeightOver
        {
            get => this.firstLayersHeightOver;
            set => this.firstLayersHeightOver = value;
        }
        public virtual int TemperatureOnFLs
        {
            get => this.temperatureOnFLs;
            set => this.temperatureOnFLs = value;
        }
        public virtual System.Nullable<int> TemperatureOnFLsOver
        {
            get => this.temperatureOnFLsOver;
            set => this.temperatureOnFLsOver = value;
        }
        public virtual int BedTemperatureOnFLs
        {
            get => this.bedTemperatureOnFLs;
            set => this.bedTemperatureOnFLs = value;
        }
        public virtual System.Nullable<int> BedTemperatureOnFLsOver
        {
            get => this.bedTemperatureOnFLsOver;
            set => this.bedTemperatureOnFLsOver = value;
        }
        public virtual bool EnablePrintCooling
        {
            get => this.enablePrintCooling;
            set => this.enablePrintCooling = value;
        }
        public virtual System.Nullable<bool> EnablePrintCoolingOver
        {
            get => this.enablePrintCoolingOver;
            set => this.enablePrintCoolingOver = value;
        }
        public virtual int RegularFanSpeed
        {
            get => this.regularFanSpeed;
            set => this.regularFanSpeed = value;
        }
        public virtual System.Nullable<int> RegularFanSpeedOver
        {
            get => this.regularFanSpeedOver;
            set => this.regularFanSpeedOver = value;
        }
        public virtual double FirstLayersFanHeight
        {
            get => this.firstLayersFanHeight;
            set => this.firstLayersFanHeight = value;
        }
        public virtual System.Nullable<double> FirstLayersFanHeightOver
        {
            get => this.firstLayersFanHeightOver;
            set => this.firstLayersFanHeightOver = value;
        }
        public virtual int FirstLayersFanSpeed
        {
            get => this.firstLayersFanSpeed;
            set => this.firstLayersFanSpeed = value;
        }
        public virtual System.Nullable<int> FirstLayersFanSpeedOver
        {
            get => this.firstLayersFanSpeedOver;
            set => this.firstLayersFanSpeedOver = value;
        }
        public virtual double RetractionLengthOnTravel
        {
            get => this.retractionLengthOnTravel;
            set => this.retractionLengthOnTravel = value;
        }
        public virtual System.Nullable<double> RetractionLengthOnTravelOver
        {
            get => this.retractionLengthOnTravelOver;
            set => this.retractionLengthOnTravelOver = value;
        }
        public virtual double RetractionLengthOnToolChange
        {
            get => this.retractionLengthOnToolChange;
            set => this.retractionLengthOnToolChange = value;
        }
        public virtual System.Nullable<double> RetractionLengthOnToolChangeOver
        {
            get => this.retractionLengthOnToolChangeOver;
            set => this.retractionLengthOnToolChangeOver = value;
        }
        public virtual int ExtrusionSpeedP
        {
            get => this.extrusionSpeedP;
            set => this.extrusionSpeedP = value;
        }
        public virtual System.Nullable<int> ExtrusionSpeedPOver
        {
            get => this.extrusionSpeedPOver;
            set => this.extrusionSpeedPOver = value;
        }
        public virtual double ExtraLengthP
        {
            get => this.extraLengthP;
            set => this.extraLengthP = value;
        }
        public virtual System.Nullable<double> ExtraLengthPOver
        {
            get => this.extraLengthPOver;
            set => this.extraLengthPOver = value;
        }
        public virtual double ExtraLengthPOnToolChange
        {
            get => this.extraLengthPOnToolChange;
            set => this.extraLengthPOnToolChange = value;
        }
        public virtual System.Nullable<double> ExtraLengthPOnToolChangeOver
        {
            get => this.extraLengthPOnToolChangeOver;
            set => this.extraLengthPOnToolChangeOver = value;
        }
        public virtual int RetractionSpeed
        {
            get => this.retractionSpeed;
            set => this.retractionSpeed = value;
        }
        public virtual System.Nullable<int> RetractionSpeedOver
        {
            get => this.retractionSpeedOver;
            set => this.retractionSpeedOver = value;
        }
        public virtual int ExtrusionSpeedF
        {
            get => this.extrusionSpeedF;
            set => this.extrusionSpeedF = value;
        }
        public virtual System.Nullable<int> ExtrusionSpeedFOver
        {
            get => this.extrusionSpeedFOver;
            set => this.extrusionSpeedFOver = value;
        }
        public virtual double ZHopF
        {
            get => this.zHopF;
            set => this.zHopF = value;
        }
        public virtual System.Nullable<double> ZHopFOver
        {
            get => this.zHopFOver;
            set => this.zHopFOver = value;
        }
        public virtual double ZHopFPauseAdhesion
        {
            get => this.zHopFPauseAdhesion;
            set => this.zHopFPauseAdhesion = value;
        }
        public virtual System.Nullable<double> ZHopFPauseAdhesionOver
        {
            get => this.zHopFPauseAdhesionOver;
            set => this.zHopFPauseAdhesionOver = value;
        }
        public virtual double FinishIroningDistance
        {
            get => this.finishIroningDistance;
            set => this.finishIroningDistance = value;
        }
        public virtual System.Nullable<double> FinishIroningDistanceOver
        {
            get => this.finishIroningDistanceOver;
            set => this.finishIroningDistanceOver = value;
        }
        public virtual double LinearDensity
        {
            get => this.linearDensity;
            set => this.linearDensity = value;
        }
        public virtual System.Nullable<double> LinearDensityOver
        {
            get => this.linearDensityOver;
            set => this.linearDensityOver = value;
        }
        public virtual double CostPerSpool
        {
            get => this.costPerSpool;
            set => this.costPerSpool = value;
        }
        public virtual System.Nullable<double> CostPerSpoolOver
        {
            get => this.costPerSpoolOver;
            set => this.costPerSpoolOver = value;
        }
        public virtual double FiberSpoolLength
        {
            get => this.fiberSpoolLength;
            set => this.fiberSpoolLength = value;
        }
        public virtual System.Nullable<double> FiberSpoolLengthOver
        {
            get => this.fiberSpoolLengthOver;
            set => this.fiberSpoolLengthOver = value;
        }
        public virtual double PrimingLineHeight
        {
            get => this.primingLineHeight;
            set => this.primingLineHeight = value;
        }
        public virtual System.Nullable<double> PrimingLineHeightOver
        {
            get => this.primingLineHeightOver;
            set => this.primingLineHeightOver = value;
        }
        public virtual double PlasticDensity
        {
            get => this.plasticDensity;
            set => this.plasticDensity = value;
        }
        public virtual System.Nullable<double> PlasticDensityOver
        {
            get => this.plasticDensityOver;
            set => this.plasticDensityOver = value;
        }
        public virtual double PlasticCostPerSpool
        {
            get => this.plasticCostPerSpool;
            set => this.plasticCostPerSpool = value;
        }
        public virtual System.Nullable<double> PlasticCostPerSpoolOver
        {
            get => this.plasticCostPerSpoolOver;
            set => this.plasticCostPerSpoolOver = value;
        }
        public virtual double PlasticSpoolWeight
        {
            get => this.plasticSpoolWeight;
            set => this.plasticSpoolWeight = value;
        }
        public virtual System.Nullable<double> PlasticSpoolWeightOver
        {
            get => this.plasticSpoolWeightOver;
            set => this.plasticSpoolWeightOver = value;
        }
        public virtual string Description
        {
            get => this.description;
            set => this.description = value;
        }
        public virtual string DescriptionOver
        {
            get => this.descriptionOver;
            set => this.descriptionOver = value;
        }
        /// <summary>
        /// Assigns nothing, so every string, override strings included, is null, every number is
        /// zero, every bool is false, and Id, Edition and IsBelmetoApproved keep their type
        /// defaults. A derived type that calls it cannot set those three later, because their
        /// fields are private readonly and their setters are private init.
        /// </summary>
        protected Composite()
        {
        }
        /// <summary>
        /// Sets only the id and leaves every other field at its default for Create to fill. Being
        /// private, it can be called only from code inside Composite.
        /// </summary>
        private Composite(System.Guid id)
        {
            this.id = id;
        }
        /// <summary>
        /// Restores a record with every value given, including pending overrides, which are kept as
        /// passed and not applied. The id goes straight to the readonly field because Id has no
        /// setter. Edition and IsBelmetoApproved can only be set through their private init
        /// accessors, so after construction neither can change. The parameter order matches the
        /// field declaration order. Passing arguments by position therefore depends on that order,
        /// and a reordered field list breaks callers that rely on it.
        /// </summary>
        public Composite(System.Guid id, Aura2.Aura.Models.Enums.Edition edition, bool isBelmetoApproved, int version, string name, string nameOver, string fiberName, string fiberNameOver, string fiberType, string fiberTypeOver, string fiberManufacturer, string fiberManufacturerOver, string plasticName, string plasticNameOver, string plasticType, string plasticTypeOver, string plasticManufacturer, string plasticManufacturerOver, string color, string colorOver, double fiberDiameter, System.Nullable<double> fiberDiameterOver, double plasticDiameter, System.Nullable<double> plasticDiameterOver, double extrusionMultiplierP, System.Nullable<double> extrusionMultiplierPOver, int temperaturePrint, System.Nullable<int> temperaturePrintOver, bool enablePreheat, System.Nullable<bool> enablePreheatOver, int temperaturePreheat, System.Nullable<int> temperaturePreheatOver, int bedTemperature, System.Nullable<int> bedTemperatureOver, int chamberTemperature, System.Nullable<int> chamberTemperatureOver, int temperatureWait, System.Nullable<int> temperatureWaitOver, double firstLayersHeight, System.Nullable<double> firstLayersHeightOver, int temperatureOnFLs, System.Nullable<int> temperatureOnFLsOver, int bedTemperatureOnFLs, System.Nullable<int> bedTemperatureOnFLsOver, bool enablePrintCooling, System.Nullable<bool> enablePrintCoolingOver, int regularFanSpeed, System.Nullable<int> regularFanSpeedOver, double firstLayersFanHeight, System.Nullable<double> firstLayersFanHeightOver, int firstLayersFanSpeed, System.Nullable<int> firstLayersFanSpeedOver, double retractionLengthOnTravel, System.Nullable<double> retractionLengthOnTravelOver, double retractionLengthOnToolChange, System.Nullable<double> retractionLengthOnToolChangeOver, int extrusionSpeedP, System.Nullable<int> extrusionSpeedPOver, double extraLengthP, System.Nullable<double> extraLengthPOver, double extraLengthPOnToolChange, System.Nullable<double> extraLengthPOnToolChangeOver, int retractionSpeed, System.Nullable<int> retractionSpeedOver, int extrusionSpeedF, System.Nullable<int> extrusionSpeedFOver, double zHopF, System.Nullable<double> zHopFOver, double zHopFPauseAdhesion, System.Nullable<double> zHopFPauseAdhesionOver, double finishIroningDistance, System.Nullable<double> finishIroningDistanceOver, double linearDensity, System.Nullable<double> linearDensityOver, double costPerSpool, System.Nullable<double> costPerSpoolOver, double fiberSpoolLength, System.Nullable<double> fiberSpoolLengthOver, double primingLineHeight, System.Nullable<double> primingLineHeightOver, double plasticDensity, System.Nullable<double> plasticDensityOver, double plasticCostPerSpool, System.Nullable<double> plasticCostPerSpoolOver, double plasticSpoolWeight, System.Nullable<double> plasticSpoolWeightOver, string description, string descriptionOver)
        {
            // The id is the one member written to its field. Every other line assigns through a
            // property, and because those properties are virtual, a derived type's setter override
            // runs from here before that derived type's own constructor body has run.
            this.id = id;
            // Taken as passed. Once construction ends, the field behind Edition has no other
            // writer, so this value stays for the object's lifetime.
            this.Edition = edition;
            // Taken from the caller, so unlike Create this path can produce a record that is
            // already approved.
            this.IsBelmetoApproved = isBelmetoApproved;
            // Stored as given; the constructor neither checks nor raises it.
            this.Version = version;
            this.Name = name;
            // Overrides are not compared with their bases. A record can come back with NameOver
            // equal to Name, and FixChanges then copies the same value across before clearing the
            // override.
            this.NameOver = nameOver;
            this.FiberName = fiberName;
            this.FiberNameOver = fiberNameOver;
            this.FiberType = fiberType;
            this.FiberTypeOver = fiberTypeOver;
            this.FiberManufacturer = fiberManufacturer;
            this.FiberManufacturerOver = fiberManufacturerOver;
            this.PlasticName = plasticName;
            this.PlasticNameOver = plasticNameOver;
            this.PlasticType = plasticType;
            this.PlasticTypeOver = plasticTypeOver;
            this.PlasticManufacturer = plasticManufacturer;
            this.PlasticManufacturerOver = plasticManufacturerOver;
            this.Color = color;
            this.ColorOver = colorOver;
            // Numeric base values are stored as passed. Zero, negative or NaN doubles are accepted
            // because nothing here checks a range.
            this.FiberDiameter = fiberDiameter;
            this.FiberDiameterOver = fiberDiameterOver;
            this.PlasticDiameter = plasticDiameter;
            this.PlasticDiameterOver = plasticDiameterOver;
            this.ExtrusionMultiplierP = extrusionMultiplierP;
            this.ExtrusionMultiplierPOver = extrusionMultiplierPOver;
            this.TemperaturePrint = temperaturePrint;
            this.TemperaturePrintOver = temperaturePrintOver;
            this.EnablePreheat = enablePreheat;
            this.EnablePreheatOver = enablePreheatOver;
            this.TemperaturePreheat = temperaturePreheat;
            this.TemperaturePreheatOver = temperaturePreheatOver;
            this.BedTemperature = bedTemperature;
            this.BedTemperatureOver = bedTemperatureOver;
            this.ChamberTemperature = chamberTemperature;
            this.ChamberTemperatureOver = chamberTemperatureOver;
            this.TemperatureWait = temperatureWait;
            this.TemperatureWaitOver = temperatureWaitOver;
            this.FirstLayersHeight = firstLayersHeight;
            this.FirstLayersHeightOver = firstLayersHeightOver;
            this.TemperatureOnFLs = temperatureOnFLs;
            this.TemperatureOnFLsOver = temperatureOnFLsOver;
            this.BedTemperatureOnFLs = bedTemperatureOnFLs;
            this.BedTemperatureOnFLsOver = bedTemperatureOnFLsOver;
            this.EnablePrintCooling = enablePrintCooling;
            this.EnablePrintCoolingOver = enablePrintCoolingOver;
            this.RegularFanSpeed = regularFanSpeed;
            this.RegularFanSpeedOver = regularFanSpeedOver;
            this.FirstLayersFanHeight = firstLayersFanHeight;
            this.FirstLayersFanHeightOver = firstLayersFanHeightOver;
            this.FirstLayersFanSpeed = firstLayersFanSpeed;
            this.FirstLayersFanSpeedOver = firstLayersFanSpeedOver;
            this.RetractionLengthOnTravel = retractionLengthOnTravel;
            this.RetractionLengthOnTravelOver = retractionLengthOnTravelOver;
            this.RetractionLengthOnToolChange = retractionLengthOnToolChange;
            this.RetractionLengthOnToolChangeOver = retractionLengthOnToolChangeOver;
            this.ExtrusionSpeedP = extrusionSpeedP;
            this.ExtrusionSpeedPOver = extrusionSpeedPOver;
            this.ExtraLengthP = extraLengthP;
            this.ExtraLengthPOver = extraLengthPOver;
            this.ExtraLengthPOnToolChange = extraLengthPOnToolChange;
            this.ExtraLengthPOnToolChangeOver = extraLengthPOnToolChangeOver;
            this.RetractionSpeed = retractionSpeed;
            this.RetractionSpeedOver = retractionSpeedOver;
            this.ExtrusionSpeedF = extrusionSpeedF;
            this.ExtrusionSpeedFOver = extrusionSpeedFOver;
            this.ZHopF = zHopF;
            this.ZHopFOver = zHopFOver;
            this.ZHopFPauseAdhesion = zHopFPauseAdhesion;
            this.ZHopFPauseAdhesionOver = zHopFPauseAdhesionOver;
            this.FinishIroningDistance = finishIroningDistance;
            this.FinishIroningDistanceOver = finishIroningDistanceOver;
            this.LinearDensity = linearDensity;
            this.LinearDensityOver = linearDensityOver;
            this.CostPerSpool = costPerSpool;
            this.CostPerSpoolOver = costPerSpoolOver;
            this.FiberSpoolLength = fiberSpoolLength;
            this.FiberSpoolLengthOver = fiberSpoolLengthOver;
            this.PrimingLineHeight = primingLineHeight;
            this.PrimingLineHeightOver = primingLineHeightOver;
            this.PlasticDensity = plasticDensity;
            this.PlasticDensityOver = plasticDensityOver;
            this.PlasticCostPerSpool = plasticCostPerSpool;
            this.PlasticCostPerSpoolOver = plasticCostPerSpoolOver;
            this.PlasticSpoolWeight = plasticSpoolWeight;
            this.PlasticSpoolWeightOver = plasticSpoolWeightOver;
            this.Description = description;
            // After this line every pair holds exactly what the caller passed. A null string or a
            // null override is kept as null and is not replaced with a default from
            // CompositeLimits.
            this.DescriptionOver = descriptionOver;
        }
        /// <summary>
        /// Copies each pending override onto its base member and then clears all overrides through
        /// ResetChanges. Each step reads only its own override and writes only its own base, so
        /// pairs are independent. If only TemperaturePrintOver is set, only TemperaturePrint
        /// changes. Calling this again right away changes nothing, because every override is null
        /// by then. Example: TemperaturePrintOver 250 and BedTemperatureOver null give
        /// TemperaturePrint 250 and leave BedTemperature as it was. Both overrides end null.
        /// </summary>
        public virtual void FixChanges()
        {
            // String pairs test for null only, so any non-null string, whatever its content,
            // replaces the base value.
            if (this.NameOver != null)
            {
                this.Name = this.NameOver;
            }
            if (this.FiberNameOver != null)
            {
                this.FiberName = this.FiberNameOver;
            }
            if (this.FiberTypeOver != null)
            {
                this.FiberType = this.FiberTypeOver;
            }
            if (this.FiberManufacturerOver != null)
            {
                this.FiberManufacturer = this.FiberManufacturerOver;
            }
            if (this.PlasticNameOver != null)
            {
                this.PlasticName = this.PlasticNameOver;
            }
            if (this.PlasticTypeOver != null)
            {
                this.PlasticType = this.PlasticTypeOver;
            }
            if (this.PlasticManufacturerOver != null)
            {
                this.PlasticManufacturer = this.PlasticManufacturerOver;
            }
            if (this.ColorOver != null)
            {
                this.Color = this.ColorOver;
            }
            // Value-type pairs test HasValue and copy Value, so an override set to 0 or 0.0 is
            // applied like any other number. The base keeps its old value only when the override
            // is null.
            if (this.FiberDiameterOver.HasValue)
            {
                this.FiberDiameter = this.FiberDiameterOver.Value;
            }
            if (this.PlasticDiameterOver.HasValue)
            {
                this.PlasticDiameter = this.PlasticDiameterOver.Value;
            }
            if (this.ExtrusionMultiplierPOver.HasValue)
            {
                this.ExtrusionMultiplierP = this.ExtrusionMultiplierPOver.Value;
            }
            if (this.TemperaturePrintOver.HasValue)
            {
                this.TemperaturePrint = this.TemperaturePrintOver.Value;
            }
            // A false override is applied as well, because HasValue is true for false and
            // EnablePreheat becomes false. Only null leaves it unchanged.
            if (this.EnablePreheatOver.HasValue)
            {
                this.EnablePreheat = this.EnablePreheatOver.Value;
            }
            if (this.TemperaturePreheatOver.HasValue)
            {
                this.TemperaturePreheat = this.TemperaturePreheatOver.Value;
            }
            if (this.BedTemperatureOver.HasValue)
            {
                this.BedTemperature = this.BedTemperatureOver.Value;
            }
            if (this.ChamberTemperatureOver.HasValue)
            {
                this.ChamberTemperature = this.ChamberTemperatureOver.Value;
            }
            if (this.TemperatureWaitOver.HasValue)
            {
                this.TemperatureWait = this.TemperatureWaitOver.Value;
            }
            if (this.FirstLayersHeightOver.HasValue)
            {
                this.FirstLayersHeight = this.FirstLayersHeightOver.Value;
            }
            if (this.TemperatureOnFLsOver.HasValue)
            {
                this.TemperatureOnFLs = this.TemperatureOnFLsOver.Value;
            }
            if (this.BedTemperatureOnFLsOver.HasValue)
            {
                this.BedTemperatureOnFLs = this.BedTemperatureOnFLsOver.Value;
            }
            // Same rule as the preheat pair: false and true are both written to
            // EnablePrintCooling, and null is skipped.
            if (this.EnablePrintCoolingOver.HasValue)
            {
                this.EnablePrintCooling = this.EnablePrintCoolingOver.Value;
            }
            if (this.RegularFanSpeedOver.HasValue)
            {
                this.RegularFanSpeed = this.RegularFanSpeedOver.Value;
            }
            if (this.FirstLayersFanHeightOver.HasValue)
            {
                this.FirstLayersFanHeight = this.FirstLayersFanHeightOver.Value;
            }
            if (this.FirstLayersFanSpeedOver.HasValue)
            {
                this.FirstLayersFanSpeed = this.FirstLayersFanSpeedOver.Value;
            }
            if (this.RetractionLengthOnTravelOver.HasValue)
            {
                this.RetractionLengthOnTravel = this.RetractionLengthOnTravelOver.Value;
            }
            if (this.RetractionLengthOnToolChangeOver.HasValue)
            {
                this.RetractionLengthOnToolChange = this.RetractionLengthOnToolChangeOver.Value;
            }
            if (this.ExtrusionSpeedPOver.HasValue)
            {
                this.ExtrusionSpeedP = this.ExtrusionSpeedPOver.Value;
            }
            if (this.ExtraLengthPOver.HasValue)
            {
                this.ExtraLengthP = this.ExtraLengthPOver.Value;
            }
            if (this.ExtraLengthPOnToolChangeOver.HasValue)
            {
                this.ExtraLengthPOnToolChange = this.ExtraLengthPOnToolChangeOver.Value;
            }
            if (this.RetractionSpeedOver.HasValue)
            {
                this.RetractionSpeed = this.RetractionSpeedOver.Value;
            }
            if (this.ExtrusionSpeedFOver.HasValue)
            {
                this.ExtrusionSpeedF = this.ExtrusionSpeedFOver.Value;
            }
            if (this.ZHopFOver.HasValue)
            {
                this.ZHopF = this.ZHopFOver.Value;
            }
            if (this.ZHopFPauseAdhesionOver.HasValue)
            {
                this.ZHopFPauseAdhesion = this.ZHopFPauseAdhesionOver.Value;
            }
            if (this.FinishIroningDistanceOver.HasValue)
            {
                this.FinishIroningDistance = this.FinishIroningDistanceOver.Value;
            }
            if (this.LinearDensityOver.HasValue)
            {
                this.LinearDensity = this.LinearDensityOver.Value;
            }
            if (this.CostPerSpoolOver.HasValue)
            {
                this.CostPerSpool = this.CostPerSpoolOver.Value;
            }
            if (this.FiberSpoolLengthOver.HasValue)
            {
                this.FiberSpoolLength = this.FiberSpoolLengthOver.Value;
            }
            if (this.PrimingLineHeightOver.HasValue)
            {
                this.PrimingLineHeight = this.PrimingLineHeightOver.Value;
            }
            if (this.PlasticDensityOver.HasValue)
            {
                this.PlasticDensity = this.PlasticDensityOver.Value;
            }
            if (this.PlasticCostPerSpoolOver.HasValue)
            {
                this.PlasticCostPerSpool = this.PlasticCostPerSpoolOver.Value;
            }
            if (this.PlasticSpoolWeightOver.HasValue)
            {
                this.PlasticSpoolWeight = this.PlasticSpoolWeightOver.Value;
            }
            // Description is applied last. Its position does not change the result, because no
            // step here reads a base value that an earlier step wrote.
            if (this.DescriptionOver != null)
            {
                this.Description = this.DescriptionOver;
            }
            // Must run only after every override has been copied. If it ran earlier, it would null
            // all overrides first and this method would apply nothing. Because ResetChanges is
            // virtual, a derived override of it also runs here.
            this.ResetChanges();
        }
        /// <summary>
        /// Drops every pending override and leaves all base values as they are. Id, Edition,
        /// IsBelmetoApproved and Version have no override pair, so this call and FixChanges never
        /// touch them. When adding a new override pair, add it here, in FixChanges, in the full
        /// constructor, in Create and in OverPropertyNames.
        /// </summary>
        public virtual void ResetChanges()
        {
            // Reference-type overrides are cleared with null, the state FixChanges treats as no
            // pending change.
            this.NameOver = null;
            this.FiberNameOver = null;
            this.FiberTypeOver = null;
            this.FiberManufacturerOver = null;
            this.PlasticNameOver = null;
            this.PlasticTypeOver = null;
            this.PlasticManufacturerOver = null;
            this.ColorOver = null;
            // default(Nullable<double>) has HasValue false, the state FixChanges skips, so this
            // clears the override without writing any number.
            this.FiberDiameterOver = default(System.Nullable<double>);
            this.PlasticDiameterOver = default(System.Nullable<double>);
            this.ExtrusionMultiplierPOver = default(System.Nullable<double>);
            this.TemperaturePrintOver = default(System.Nullable<int>);
            // Clearing a bool override means null, not false. Storing false would instead mark
            // EnablePreheat to be set to false on the next FixChanges.
            this.EnablePreheatOver = default(System.Nullable<bool>);
            this.TemperaturePreheatOver = default(System.Nullable<int>);
            this.BedTemperatureOver = default(System.Nullable<int>);
            this.ChamberTemperatureOver = default(System.Nullable<int>);
            this.TemperatureWaitOver = default(System.Nullable<int>);
            this.FirstLayersHeightOver = default(System.Nullable<double>);
            this.TemperatureOnFLsOver = default(System.Nullable<int>);
            this.BedTemperatureOnFLsOver = default(System.Nullable<int>);
            this.EnablePrintCoolingOver = default(System.Nullable<bool>);
            this.RegularFanSpeedOver = default(System.Nullable<int>);
            this.FirstLayersFanHeightOver = default(System.Nullable<double>);
            this.FirstLayersFanSpeedOver = default(System.Nullable<int>);
            this.RetractionLengthOnTravelOver = default(System.Nullable<double>);
            this.RetractionLengthOnToolChangeOver = default(System.Nullable<double>);
            this.ExtrusionSpeedPOver = default(System.Nullable<int>);
            this.ExtraLengthPOver = default(System.Nullable<double>);
            this.ExtraLengthPOnToolChangeOver = default(System.Nullable<double>);
            this.RetractionSpeedOver = default(System.Nullable<int>);
            this.ExtrusionSpeedFOver = default(System.Nullable<int>);
            this.ZHopFOver = default(System.Nullable<double>);
            this.ZHopFPauseAdhesionOver = default(System.Nullable<double>);
            this.FinishIroningDistanceOver = default(System.Nullable<double>);
            this.LinearDensityOver = default(System.Nullable<double>);
            this.CostPerSpoolOver = default(System.Nullable<double>);
            this.FiberSpoolLengthOver = default(System.Nullable<double>);
            this.PrimingLineHeightOver = default(System.Nullable<double>);
            this.PlasticDensityOver = default(System.Nullable<double>);
            this.PlasticCostPerSpoolOver = default(System.Nullable<double>);
            this.PlasticSpoolWeightOver = default(System.Nullable<double>);
            // After this last line no pair has a pending change, so a following FixChanges leaves
            // every base value unchanged.
            this.DescriptionOver = null;
        }
        /// <summary>
        /// Builds a new record with a fresh Guid and takes Version, Edition and every base value
        /// from the matching DefaultValue of the limits. No override is assigned, so all start null
        /// and the record has no pending change; FixChanges called right after Create leaves every
        /// value as set here. The attribute keeps this method out of code coverage figures.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Aura2.Aura.Models.Entities.Composite Create()
        {
            // Read once into a local and used for every default below, so all values in one call
            // come from the same object.
            Aura2.Aura.Models.Limits.CompositeLimits limits = Aura2.Aura.Models.Limits.CompositeLimits.Get();
            // This uses the private id-only constructor. The object initializer can set the
            // private init accessors of Edition and IsBelmetoApproved because it runs inside this
            // class. A new record always starts unapproved, whatever the limits say.
            Aura2.Aura.Models.Entities.Composite composite = new Aura2.Aura.Models.Entities.Composite(System.Guid.NewGuid())
            {
                IsBelmetoApproved = false,
                Version = limits.Version.DefaultValue,
                Edition = limits.Edition.DefaultValue
            };
            // Base values follow as plain assignments, in field declaration order, each from the
            // same-named member of limits. A member that gets no line here keeps its type default
            // in every new record.
            composite.Name = limits.Name.DefaultValue;
            composite.FiberName = limits.FiberName.DefaultValue;
            composite.FiberType = limits.FiberType.DefaultValue;
            composite.FiberManufacturer = limits.FiberManufacturer.DefaultValue;
            composite.PlasticName = limits.PlasticName.DefaultValue;
            composite.PlasticType = limits.PlasticType.DefaultValue;
            composite.PlasticManufacturer = limits.PlasticManufacturer.DefaultValue;
            composite.Color = limits.Color.DefaultValue;
            composite.FiberDiameter = limits.FiberDiameter.DefaultValue;
            composite.PlasticDiameter = limits.PlasticDiameter.DefaultValue;
            composite.ExtrusionMultiplierP = limits.ExtrusionMultiplierP.DefaultValue;
            composite.TemperaturePrint = limits.TemperaturePrint.DefaultValue;
            // The two bool bases get their defaults like the numbers do. Their overrides stay null
            // rather than false, so nothing is pending for them.
            composite.EnablePreheat = limits.EnablePreheat.DefaultValue;
            composite.TemperaturePreheat = limits.TemperaturePreheat.DefaultValue;
            composite.BedTemperature = limits.BedTemperature.DefaultValue;
            composite.ChamberTemperature = limits.ChamberTemperature.DefaultValue;
            composite.TemperatureWait = limits.TemperatureWait.DefaultValue;
            composite.FirstLayersHeight = limits.FirstLayersHeight.DefaultValue;
            composite.TemperatureOnFLs = limits.TemperatureOnFLs.DefaultValue;
            composite.BedTemperatureOnFLs = limits.BedTemperatureOnFLs.DefaultValue;
            composite.EnablePrintCooling = limits.EnablePrintCooling.DefaultValue;
            composite.RegularFanSpeed = limits.RegularFanSpeed.DefaultValue;
            composite.FirstLayersFanHeight = limits.FirstLayersFanHeight.DefaultValue;
            composite.FirstLayersFanSpeed = limits.FirstLayersFanSpeed.DefaultValue;
            composite.RetractionLengthOnTravel = limits.RetractionLengthOnTravel.DefaultValue;
            composite.RetractionLengthOnToolChange = limits.RetractionLengthOnToolChange.DefaultValue;
            composite.ExtrusionSpeedP = limits.ExtrusionSpeedP.DefaultValue;
            composite.ExtraLengthP = limits.ExtraLengthP.DefaultValue;
            composite.ExtraLengthPOnToolChange = limits.ExtraLengthPOnToolChange.DefaultValue;
            composite.RetractionSpeed = limits.RetractionSpeed.DefaultValue;
            composite.ExtrusionSpeedF = limits.ExtrusionSpeedF.DefaultValue;
            composite.ZHopF = limits.ZHopF.DefaultValue;
            composite.ZHopFPauseAdhesion = limits.ZHopFPauseAdhesion.DefaultValue;
            composite.FinishIroningDistance = limits.FinishIroningDistance.DefaultValue;
            composite.LinearDensity = limits.LinearDensity.DefaultValue;
            composite.CostPerSpool = limits.CostPerSpool.DefaultValue;
            composite.FiberSpoolLength = limits.FiberSpoolLength.DefaultValue;
            composite.PrimingLineHeight = limits.PrimingLineHeight.DefaultValue;
            composite.PlasticDensity = limits.PlasticDensity.DefaultValue;
            composite.PlasticCostPerSpool = limits.PlasticCostPerSpool.DefaultValue;
            composite.PlasticSpoolWeight = limits.PlasticSpoolWeight.DefaultValue;
            // Description is the last default. Its override descriptionOver, like every other
            // override, is left null.
            composite.Description = limits.Description.DefaultValue;
            // The method does not store the new record anywhere; only the caller holds a reference
            // to it.
            return composite;
        }
        /// <summary>
        /// Holds the private field names of the override members in camelCase, not the public
        /// property names. The entries are in the same order as the fields are declared. There are
        /// 42 entries, one for each override pair, and the base members and Id, Edition,
        /// IsBelmetoApproved and Version are not listed. Any code that matches these names against
        /// members has to compare them with the field spelling. The list is static and mutable, so
        /// every instance shares any change made to it.
        /// </summary>
        public static readonly System.Collections.Generic.List<string> OverPropertyNames = new System.Collections.Generic.List<string>
        {
            "nameOver",
            "fiberNameOver",
            "fiberTypeOver",
            "fiberManufacturerOver",
            "plasticNameOver",
            "plasticTypeOver",
            "plasticManufacturerOver",
            "colorOver",
            "fiberDiameterOver",
            "plasticDiameterOver",
            "extrusionMultiplierPOver",
            "temperaturePrintOver",
            "enablePreheatOver",
            "temperaturePreheatOver",
            "bedTemperatureOver",
            "chamberTemperatureOver",
            "temperatureWaitOver",
            "firstLayersHeightOver",
            "temperatureOnFLsOver",
            "bedTemperatureOnFLsOver",
            "enablePrintCoolingOver",
            "regularFanSpeedOver",
            "firstLayersFanHeightOver",
            "firstLayersFanSpeedOver",
            "retractionLengthOnTravelOver",
            "retractionLengthOnToolChangeOver",
            "extrusionSpeedPOver",
            "extraLengthPOver",
            "extraLengthPOnToolChangeOver",
            "retractionSpeedOver",
            "extrusionSpeedFOver",
            "zHopFOver",
            "zHopFPauseAdhesionOver",
            "finishIroningDistanceOver",
            "linearDensityOver",
            "costPerSpoolOver",
            "fiberSpoolLengthOver",
            "primingLineHeightOver",
            "plasticDensityOver",
            "plasticCostPerSpoolOver",
            "plasticSpoolWeightOver",
            "descriptionOver"
        };
    }
}
