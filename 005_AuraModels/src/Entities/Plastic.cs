/*
 * Holds one filament material's print settings as an entity, where nearly every setting is a pair:
 * a base value and a nullable ...Over value that carries a pending change, with null meaning
 * nothing is pending. FixChanges folds each non-null Over value into its base value and then calls
 * ResetChanges to clear them all. ResetChanges on its own drops pending changes and keeps the base
 * values. Create builds a new instance with a fresh Id and base values from PlasticLimits
 * defaults, and OverPropertyNames lists the override properties by name.
 */
using Aura2.Aura.Models.Enums;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Aura.Models.Limits;

namespace Aura.Models.Entities;


/// <summary>
/// There are three constructors. The public one copies every base/Over pair as given. The protected
/// one leaves members at type defaults for materialization. The private one is called only by
/// Create.
/// </summary>
public class Plastic : ISetting, IMaterial
{
	/// <summary>
	/// Excluded from database mapping and has no Over partner, so FixChanges, ResetChanges, Create
	/// and OverPropertyNames never touch it. It stays null unless a caller sets it.
	/// </summary>
	[NotMapped]
	public double? RetractBeforeWipePercent { get; set; }
	/// <summary>
	/// Get-only auto-property that can be assigned only inside constructors. The identity is fixed
	/// at construction, either from the caller's id or from Guid.NewGuid in Create.
	/// </summary>
	public virtual Guid Id { get; }
	
	/// <summary>
	/// Edition and the approval flag below use private init. Outside the class they can be set only
	/// through the public constructor, while Create can assign them in its object initializer
	/// because it runs inside the class.
	/// </summary>
	public Edition Edition { get; private init; }
	public virtual bool IsBelmetoApproved { get; private init; }
	/// <summary>
	/// Version has no Over partner, so FixChanges and ResetChanges leave it as it is.
	/// </summary>
	public virtual int Version { get; set; }

	/// <summary>
	/// From here on each base property is followed by its nullable ...Over partner. A new pair
	/// takes part in committing, clearing and name lookup only if it is also added to FixChanges,
	/// ResetChanges and OverPropertyNames.
	/// </summary>
	public virtual string Name { get; set; }
	public virtual string? NameOver { get; set; }
	
	public virtual string PlasticType { get; set; }
	public virtual string? PlasticTypeOver { get; set; }
	
	public virtual string? Manufacturer { get; set; }
	public virtual string? ManufacturerOver { get; set; }
	
	public virtual string Color { get; set; }
	public virtual string? ColorOver { get; set; }
	
	public virtual double FilamentDiameter { get; set; }
	public virtual double? FilamentDiameterOver { get; set; }
	
	/// <summary>
	/// Not mapped, so the database mapping does not store it. Every constructor leaves it at 25
	/// from this initializer, because the public constructor takes no argument for it. Only Create,
	/// a caller or FixChanges changes that value afterwards.
	/// </summary>
	[NotMapped]
	public virtual double MaxVolumetricSpeed { get; set; } = 25;
	/// <summary>
	/// Unlike the other Over values, this one is not a constructor parameter. FixChanges and
	/// ResetChanges still handle it, and it appears in OverPropertyNames.
	/// </summary>
	[NotMapped]
	public virtual double? MaxVolumetricSpeedOver { get; set; }
	
	public virtual double ExtrusionMultiplierP { get; set; }
	public virtual double? ExtrusionMultiplierPOver { get; set; }
	
	public virtual int TemperaturePrint { get; set; }
	public virtual int? TemperaturePrintOver { get; set; }
	
	public virtual int TemperatureOnFLs { get; set; }
	public virtual int? TemperatureOnFLsOver { get; set; }
	
	public virtual int TemperatureWait { get; set; }
	public virtual int? TemperatureWaitOver { get; set; }
	
	public virtual bool EnablePreheat { get; set; }
	public virtual bool? EnablePreheatOver { get; set; }
	
	public virtual int TemperaturePreheat { get; set; }
	public virtual int? TemperaturePreheatOver { get; set; }

	public virtual int BedTemperature { get; set; }
	public virtual int? BedTemperatureOver { get; set; }
	
	public virtual int ChamberTemperature { get; set; }
	public virtual int? ChamberTemperatureOver { get; set; }
	
	public virtual int BedTemperatureOnFLs { get; set; }
	public virtual int? BedTemperatureOnFLsOver { get; set; }
	
	public virtual double FirstLayersHeight { get; set; }
	public virtual double? FirstLayersHeightOver { get; set; }
	
	public virtual int RetractionSpeed { get; set; }
	public virtual int? RetractionSpeedOver { get; set; }
	
	public virtual double RetractionLengthOnTravel { get; set; }
	public virtual double? RetractionLengthOnTravelOver { get; set; }
	
	public virtual double RetractionLengthOnToolChange { get; set; }
	public virtual double? RetractionLengthOnToolChangeOver { get; set; }
	
	public virtual double RetractMinimumTravelNoCrossing { get; set; }
	public virtual double? RetractMinimumTravelNoCrossingOver { get; set; }
	
	public virtual double RetractMinimumTravelOnCrossing { get; set; }
	public virtual double? RetractMinimumTravelOnCrossingOver { get; set; }
	
	public virtual double CoastAtEndLength { get; set; }
	public virtual double? CoastAtEndLengthOver { get; set; }
	
	public virtual double WipeNozzleLength { get; set; }
	public virtual double? WipeNozzleLengthOver { get; set; }
	
	public virtual int ExtrusionSpeedP { get; set; }
	public virtual int? ExtrusionSpeedPOver { get; set; }
	
	public virtual double ExtraLengthP { get; set; }
	public virtual double? ExtraLengthPOver { get; set; }
	
	public virtual double ExtraLengthPOnToolChange { get; set; }
	public virtual double? ExtraLengthPOnToolChangeOver { get; set; }
	
	/// <summary>
	/// The JSON name is spelled ZHopP, while the C# property and the nameof entry in
	/// OverPropertyNames use ZhopP. For this pair, serialized names and listed names differ in
	/// case.
	/// </summary>
	[JsonPropertyName("ZHopP")]
	public virtual double ZhopP { get; set; }
	[JsonPropertyName("ZHopPOver")]
	public virtual double? ZhopPOver { get; set; }
	
	public virtual bool EnablePrintCooling { get; set; }
	public virtual bool? EnablePrintCoolingOver { get; set; }
	
	public virtual double FirstLayersFanHeight { get; set; }
	public virtual double? FirstLayersFanHeightOver { get; set; }
	
	public virtual int FirstLayersFanSpeed { get; set; }
	public virtual int? FirstLayersFanSpeedOver { get; set; }
	
	public virtual int RegularFanSpeed { get; set; }
	public virtual int? RegularFanSpeedOver { get; set; }
	
	public virtual int MaximumFanSpeed { get; set; }
	public virtual int? MaximumFanSpeedOver { get; set; }
	
	public virtual int LayerTimeForMaxCooling { get; set; }
	public virtual int? LayerTimeForMaxCoolingOver { get; set; }

	public virtual bool EnableSlowDownAtShortPrintTimeLayer { get; set; }
	public virtual bool? EnableSlowDownAtShortPrintTimeLayerOver { get; set; }

	public virtual double MinPrintSpeedForSlowDownAtShortPrintTimeLayer { get; set; }
	public virtual double? MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver { get; set; }

	public virtual double Density { get; set; }
	public virtual double? DensityOver { get; set; }
	
	public virtual double CostPerSpool { get; set; }
	public virtual double? CostPerSpoolOver { get; set; }
	
	public virtual double SpoolWeight { get; set; }
	public virtual double? SpoolWeightOver { get; set; }

	public virtual string? Description { get; set; }
	public virtual string? DescriptionOver { get; set; }
	
	
	protected Plastic() { } // for EF
	
	/// <summary>
	/// Sets only the Id. Every other member keeps its type default, and MaxVolumetricSpeed keeps
	/// its initializer, until Create's object initializer fills them.
	/// </summary>
	private Plastic(Guid id)
	{
		Id = id;
	}
	
	/// <summary>
	/// Assigns each argument to the property of the same name as given, without consulting
	/// PlasticLimits. MaxVolumetricSpeed, its Over value and RetractBeforeWipePercent are not
	/// parameters, so they stay at 25, null and null.
	/// </summary>
	public Plastic(Guid id, Edition edition, bool isBelmetoApproved, int version, string name, string? nameOver, string plasticType, string? plasticTypeOver, string? manufacturer, string? manufacturerOver, string color, string? colorOver, double filamentDiameter, double? filamentDiameterOver, double extrusionMultiplierP, double? extrusionMultiplierPOver, int temperaturePrint, int? temperaturePrintOver, int temperatureOnFLs, int? temperatureOnFLsOver, int temperatureWait, int? temperatureWaitOver, bool enablePreheat, bool? enablePreheatOver, int temperaturePreheat, int? temperaturePreheatOver, int bedTemperature, int? bedTemperatureOver, int chamberTemperature, int? chamberTemperatureOver, int bedTemperatureOnFLs, int? bedTemperatureOnFLsOver, double firstLayersHeight, double? firstLayersHeightOver, int retractionSpeed, int? retractionSpeedOver, double retractionLengthOnTravel, double? retractionLengthOnTravelOver, double retractionLengthOnToolChange, double? retractionLengthOnToolChangeOver, double retractMinimumTravelNoCrossing, double? retractMinimumTravelNoCrossingOver, double retractMinimumTravelOnCrossing, double? retractMinimumTravelOnCrossingOver, double coastAtEndLength, double? coastAtEndLengthOver, double wipeNozzleLength, double? wipeNozzleLengthOver, int extrusionSpeedP, int? extrusionSpeedPOver, double extraLengthP, double? extraLengthPOver, double extraLengthPOnToolChange, double? extraLengthPOnToolChangeOver, double zhopP, double? zhopPOver, bool enablePrintCooling, bool? enablePrintCoolingOver, double firstLayersFanHeight, double? firstLayersFanHeightOver, int firstLayersFanSpeed, int? firstLayersFanSpeedOver, int regularFanSpeed, int? regularFanSpeedOver, int maximumFanSpeed, int? maximumFanSpeedOver, int layerTimeForMaxCooling, int? layerTimeForMaxCoolingOver, bool enableSlowDownAtShortPrintTimeLayer, bool? enableSlowDownAtShortPrintTimeLayerOver, double minPrintSpeedForSlowDownAtShortPrintTimeLayer, double? minPrintSpeedForSlowDownAtShortPrintTimeLayerOver, double density, double? densityOver, double costPerSpool, double? costPerSpoolOver, double spoolWeight, double? spoolWeightOver, string? description, string? descriptionOver)
	{
		Id = id;
		Edition = edition;
		IsBelmetoApproved = isBelmetoApproved;
		Version = version;
		Name = name;
		NameOver = nameOver;
		PlasticType = plasticType;
		PlasticTypeOver = plasticTypeOver;
		Manufacturer = manufacturer;
		ManufacturerOver = manufacturerOver;
		Color = color;
		ColorOver = colorOver;
		FilamentDiameter = filamentDiameter;
		FilamentDiameterOver = filamentDiameterOver;
		ExtrusionMultiplierP = extrusionMultiplierP;
		ExtrusionMultiplierPOver = extrusionMultiplierPOver;
		TemperaturePrint = temperaturePrint;
		TemperaturePrintOver = temperaturePrintOver;
		TemperatureOnFLs = temperatureOnFLs;
		TemperatureOnFLsOver = temperatureOnFLsOver;
		TemperatureWait = temperatureWait;
		TemperatureWaitOver = temperatureWaitOver;
		EnablePreheat = enablePreheat;
		EnablePreheatOver = enablePreheatOver;
		TemperaturePreheat = temperaturePreheat;
		TemperaturePreheatOver = temperaturePreheatOver;
		BedTemperature = bedTemperature;
		BedTemperatureOver = bedTemperatureOver;
		ChamberTemperature = chamberTemperature;
		ChamberTemperatureOver = chamberTemperatureOver;
		BedTemperatureOnFLs = bedTemperatureOnFLs;
		BedTemperatureOnFLsOver = bedTemperatureOnFLsOver;
		FirstLayersHeight = firstLayersHeight;
		FirstLayersHeightOver = firstLayersHeightOver;
		RetractionSpeed = retractionSpeed;
		RetractionSpeedOver = retractionSpeedOver;
		RetractionLengthOnTravel = retractionLengthOnTravel;
		RetractionLengthOnTravelOver = retractionLengthOnTravelOver;
		RetractionLengthOnToolChange = retractionLengthOnToolChange;
		RetractionLengthOnToolChangeOver = retractionLengthOnToolChangeOver;
		RetractMinimumTravelNoCrossing = retractMinimumTravelNoCrossing;
		RetractMinimumTravelNoCrossingOver = retractMinimumTravelNoCrossingOver;
		RetractMinimumTravelOnCrossing = retractMinimumTravelOnCrossing;
		RetractMinimumTravelOnCrossingOver = retractMinimumTravelOnCrossingOver;
		CoastAtEndLength = coastAtEndLength;
		CoastAtEndLengthOver = coastAtEndLengthOver;
		WipeNozzleLength = wipeNozzleLength;
		WipeNozzleLengthOver = wipeNozzleLengthOver;
		ExtrusionSpeedP = extrusionSpeedP;
		ExtrusionSpeedPOver = extrusionSpeedPOver;
		ExtraLengthP = extraLengthP;
		ExtraLengthPOver = extraLengthPOver;
		ExtraLengthPOnToolChange = extraLengthPOnToolChange;
		ExtraLengthPOnToolChangeOver = extraLengthPOnToolChangeOver;
		ZhopP = zhopP;
		ZhopPOver = zhopPOver;
		EnablePrintCooling = enablePrintCooling;
		EnablePrintCoolingOver = enablePrintCoolingOver;
		FirstLayersFanHeight = firstLayersFanHeight;
		FirstLayersFanHeightOver = firstLayersFanHeightOver;
		FirstLayersFanSpeed = firstLayersFanSpeed;
		FirstLayersFanSpeedOver = firstLayersFanSpeedOver;
		RegularFanSpeed = regularFanSpeed;
		RegularFanSpeedOver = regularFanSpeedOver;
		MaximumFanSpeed = maximumFanSpeed;
		MaximumFanSpeedOver = maximumFanSpeedOver;
		LayerTimeForMaxCooling = layerTimeForMaxCooling;
		LayerTimeForMaxCoolingOver = layerTimeForMaxCoolingOver;
		EnableSlowDownAtShortPrintTimeLayer = enableSlowDownAtShortPrintTimeLayer;
		EnableSlowDownAtShortPrintTimeLayerOver = enableSlowDownAtShortPrintTimeLayerOver;
		MinPrintSpeedForSlowDownAtShortPrintTimeLayer = minPrintSpeedForSlowDownAtShortPrintTimeLayer;
		MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = minPrintSpeedForSlowDownAtShortPrintTimeLayerOver;
		Density = density;
		DensityOver = densityOver;
		CostPerSpool = costPerSpool;
		CostPerSpoolOver = costPerSpoolOver;
		SpoolWeight = spoolWeight;
		SpoolWeightOver = spoolWeightOver;
		Description = description;
		DescriptionOver = descriptionOver;
	}
	
	/// <summary>
	/// Commits pending changes. Each non-null Over value replaces its base value, and a base value
	/// whose Over value is null is left alone. For example, TemperaturePrint 210 with
	/// TemperaturePrintOver 215 becomes 215, while BedTemperature 60 with a null override stays 60.
	/// ResetChanges runs last, so afterwards every Over value is null and a second call changes
	/// nothing.
	/// </summary>
	public virtual void FixChanges()
	{
		// String overrides are copied as they are, with no cast needed.
		if (NameOver != null)
			Name = NameOver;
		if (PlasticTypeOver != null)
			PlasticType = PlasticTypeOver;
		if (ManufacturerOver != null)
			Manufacturer = ManufacturerOver;
		if (ColorOver != null)
			Color = ColorOver;
		// Value-type overrides are unwrapped with an explicit nullable cast. That cast would throw
		// on a null, but here it cannot, because each one sits behind its own null check.
		if (FilamentDiameterOver != null)
			FilamentDiameter = (double)FilamentDiameterOver;
		// The committed volumetric speed is held only on the object in memory, since neither this
		// property nor its Override is mapped.
		if (MaxVolumetricSpeedOver != null)
			MaxVolumetricSpeed = (double)MaxVolumetricSpeedOver;
		if (ExtrusionMultiplierPOver != null)
			ExtrusionMultiplierP = (double)ExtrusionMultiplierPOver;
		if (TemperaturePrintOver != null)
			TemperaturePrint = (int)TemperaturePrintOver;
		if (TemperatureOnFLsOver != null)
			TemperatureOnFLs = (int)TemperatureOnFLsOver;
		if (TemperatureWaitOver != null)
			TemperatureWait = (int)TemperatureWaitOver;
		if (EnablePreheatOver != null)
			EnablePreheat = (bool)EnablePreheatOver;
		if (TemperaturePreheatOver != null)
			TemperaturePreheat = (int)TemperaturePreheatOver;
		if (BedTemperatureOver != null)
			BedTemperature = (int)BedTemperatureOver;
		if (ChamberTemperatureOver != null)
			ChamberTemperature = (int)ChamberTemperatureOver;
		if (BedTemperatureOnFLsOver != null)
			BedTemperatureOnFLs = (int)BedTemperatureOnFLsOver;
		if (FirstLayersHeightOver != null)
			FirstLayersHeight = (double)FirstLayersHeightOver;
		if (RetractionSpeedOver != null)
			RetractionSpeed = (int)RetractionSpeedOver;
		if (RetractionLengthOnTravelOver != null)
			RetractionLengthOnTravel = (double)RetractionLengthOnTravelOver;
		if (RetractionLengthOnToolChangeOver != null)
			RetractionLengthOnToolChange = (double)RetractionLengthOnToolChangeOver;
		if (RetractMinimumTravelNoCrossingOver != null)
			RetractMinimumTravelNoCrossing = (double)RetractMinimumTravelNoCrossingOver;
		if (RetractMinimumTravelOnCrossingOver != null)
			RetractMinimumTravelOnCrossing = (double)RetractMinimumTravelOnCrossingOver;
		if (CoastAtEndLengthOver != null)
			CoastAtEndLength = (double)CoastAtEndLengthOver;
		if (WipeNozzleLengthOver != null)
			WipeNozzleLength = (double)WipeNozzleLengthOver;
		if (ExtrusionSpeedPOver != null)
			ExtrusionSpeedP = (int)ExtrusionSpeedPOver;
		if (ExtraLengthPOver != null)
			ExtraLengthP = (double)ExtraLengthPOver;
		if (ExtraLengthPOnToolChangeOver != null)
			ExtraLengthPOnToolChange = (double)ExtraLengthPOnToolChangeOver;
		if (ZhopPOver != null)
			ZhopP = (double)ZhopPOver;
		if (EnablePrintCoolingOver != null)
			EnablePrintCooling = (bool)EnablePrintCoolingOver;
		if (FirstLayersFanHeightOver != null)
			FirstLayersFanHeight = (double)FirstLayersFanHeightOver;
		if (FirstLayersFanSpeedOver != null)
			FirstLayersFanSpeed = (int)FirstLayersFanSpeedOver;
		if (RegularFanSpeedOver != null)
			RegularFanSpeed = (int)RegularFanSpeedOver;
		if (MaximumFanSpeedOver != null)
			MaximumFanSpeed = (int)MaximumFanSpeedOver;
		if (LayerTimeForMaxCoolingOver != null)
			LayerTimeForMaxCooling = (int)LayerTimeForMaxCoolingOver;
		if (EnableSlowDownAtShortPrintTimeLayerOver != null)
			EnableSlowDownAtShortPrintTimeLayer = (bool)EnableSlowDownAtShortPrintTimeLayerOver;
		if (MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver != null)
			MinPrintSpeedForSlowDownAtShortPrintTimeLayer = (double)MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver;
		if (DensityOver != null)
			Density = (double)DensityOver;
		if (CostPerSpoolOver != null)
			CostPerSpool = (double)CostPerSpoolOver;
		if (SpoolWeightOver != null)
			SpoolWeight = (double)SpoolWeightOver;
		if (DescriptionOver != null)
			Description = DescriptionOver;
		
		// Clearing must come after all the copies. Clearing first would null every Over value
		// before it was read, and nothing would be committed.
		ResetChanges();
	}

	/// <summary>
	/// Discards pending changes by nulling every Over value and leaves the base values as they
	/// were. On its own it undoes uncommitted edits, and FixChanges calls it as its final step.
	/// </summary>
	public virtual void ResetChanges()
	{
		NameOver = null;
		PlasticTypeOver = null;
		ManufacturerOver = null;
		ColorOver = null;
		FilamentDiameterOver = null;
		MaxVolumetricSpeedOver = null;
		ExtrusionMultiplierPOver = null;
		TemperaturePrintOver = null;
		TemperatureOnFLsOver = null;
		TemperatureWaitOver = null;
		EnablePreheatOver = null;
		TemperaturePreheatOver = null;
		BedTemperatureOver = null;
		ChamberTemperatureOver = null;
		BedTemperatureOnFLsOver = null;
		FirstLayersHeightOver = null;
		RetractionSpeedOver = null;
		RetractionLengthOnTravelOver = null;
		RetractionLengthOnToolChangeOver = null;
		RetractMinimumTravelNoCrossingOver = null;
		RetractMinimumTravelOnCrossingOver = null;
		CoastAtEndLengthOver = null;
		WipeNozzleLengthOver = null;
		ExtrusionSpeedPOver = null;
		ExtraLengthPOver = null;
		ExtraLengthPOnToolChangeOver = null;
		ZhopPOver = null;
		EnablePrintCoolingOver = null;
		FirstLayersFanHeightOver = null;
		FirstLayersFanSpeedOver = null;
		RegularFanSpeedOver = null;
		MaximumFanSpeedOver = null;
		LayerTimeForMaxCoolingOver = null;
		EnableSlowDownAtShortPrintTimeLayerOver = null;
		MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver = null;
		DensityOver = null;
		CostPerSpoolOver = null;
		SpoolWeightOver = null;
		DescriptionOver = null;
	}

	/// <summary>
	/// Builds a new material with a fresh Guid and every base value from the matching PlasticLimits
	/// DefaultValue. The approval flag is set to false and all Over values stay null, so a new
	/// instance has nothing pending.
	/// </summary>
	public static Plastic Create()
	{
		// A new limits object is made on each call, so the defaults are read from it every time
		// rather than cached here.
		var plasticLimits = new PlasticLimits();
		// The object initializer runs after the private constructor. Id therefore comes from the
		// constructor, and the init-only Edition and approval flag can still be assigned here.
		return new Plastic(Guid.NewGuid())
		{
			Edition = plasticLimits.Edition.DefaultValue,
			IsBelmetoApproved = false,
			Version = plasticLimits.Version.DefaultValue,
			Name = plasticLimits.Name.DefaultValue,
			PlasticType = plasticLimits.PlasticType.DefaultValue,
			Manufacturer = plasticLimits.Manufacturer.DefaultValue,
			Color = plasticLimits.Color.DefaultValue,
			FilamentDiameter = plasticLimits.FilamentDiameter.DefaultValue,
			MaxVolumetricSpeed = plasticLimits.MaxVolumetricSpeed.DefaultValue,
			ExtrusionMultiplierP = plasticLimits.ExtrusionMultiplierP.DefaultValue,
			TemperaturePrint = plasticLimits.TemperaturePrint.DefaultValue,
			TemperatureOnFLs = plasticLimits.TemperatureOnFLs.DefaultValue,
			TemperatureWait = plasticLimits.TemperatureWait.DefaultValue,
			EnablePreheat = plasticLimits.EnablePreheat.DefaultValue,
			TemperaturePreheat = plasticLimits.TemperaturePreheat.DefaultValue,
			BedTemperature = plasticLimits.BedTemperature.DefaultValue,
			ChamberTemperature = plasticLimits.ChamberTemperature.DefaultValue,
			BedTemperatureOnFLs = plasticLimits.BedTemperatureOnFLs.DefaultValue,
			FirstLayersHeight = plasticLimits.FirstLayersHeight.DefaultValue,
			RetractionSpeed = plasticLimits.RetractionSpeed.DefaultValue,
			RetractionLengthOnTravel = plasticLimits.RetractionLengthOnTravel.DefaultValue,
			RetractionLengthOnToolChange = plasticLimits.RetractionLengthOnToolChange.DefaultValue,
			RetractMinimumTravelNoCrossing = plasticLimits.RetractMinimumTravelNoCrossing.DefaultValue,
			RetractMinimumTravelOnCrossing = plasticLimits.RetractMinimumTravelOnCrossing.DefaultValue,
			CoastAtEndLength = plasticLimits.CoastAtEndLength.DefaultValue,
			WipeNozzleLength = plasticLimits.WipeNozzleLength.DefaultValue,
			ExtrusionSpeedP = plasticLimits.ExtrusionSpeedP.DefaultValue,
			ExtraLengthP = plasticLimits.ExtraLengthP.DefaultValue,
			ExtraLengthPOnToolChange = plasticLimits.ExtraLengthPOnToolChange.DefaultValue,
			ZhopP = plasticLimits.ZHopP.DefaultValue,
			EnablePrintCooling = plasticLimits.EnablePrintCooling.DefaultValue,
			FirstLayersFanHeight = plasticLimits.FirstLayersFanHeight.DefaultValue,
			FirstLayersFanSpeed = plasticLimits.FirstLayersFanSpeed.DefaultValue,
			RegularFanSpeed = plasticLimits.RegularFanSpeed.DefaultValue,
			MaximumFanSpeed = plasticLimits.MaximumFanSpeed.DefaultValue,
			LayerTimeForMaxCooling = plasticLimits.LayerTimeForMaxCooling.DefaultValue,
			EnableSlowDownAtShortPrintTimeLayer = plasticLimits.EnableSlowDownAtShortPrintTimeLayer.DefaultValue,
			MinPrintSpeedForSlowDownAtShortPrintTimeLayer = plasticLimits.MinPrintSpeedForSlowDownAtShortPrintTimeLayer.DefaultValue,
			Density = plasticLimits.Density.DefaultValue,
			CostPerSpool = plasticLimits.CostPerSpool.DefaultValue,
			SpoolWeight = plasticLimits.SpoolWeight.DefaultValue,
			Description = plasticLimits.Description.DefaultValue
		};
	}

	/// <summary>
	/// Names of the 39 Over properties, produced with nameof so renames stay in step. It matches
	/// the set handled by FixChanges and ResetChanges, including MaxVolumetricSpeedOver even though
	/// that property is not mapped.
	/// </summary>
	public static readonly List<string> OverPropertyNames =
	[
		nameof(NameOver),
		nameof(PlasticTypeOver),
		nameof(ManufacturerOver),
		nameof(ColorOver),
		nameof(FilamentDiameterOver),
		nameof(MaxVolumetricSpeedOver),
		nameof(ExtrusionMultiplierPOver),
		nameof(TemperaturePrintOver),
		nameof(TemperatureOnFLsOver),
		nameof(TemperatureWaitOver),
		nameof(EnablePreheatOver),
		nameof(TemperaturePreheatOver),
		nameof(BedTemperatureOver),
		nameof(ChamberTemperatureOver),
		nameof(BedTemperatureOnFLsOver),
		nameof(FirstLayersHeightOver),
		nameof(RetractionSpeedOver),
		nameof(RetractionLengthOnTravelOver),
		nameof(RetractionLengthOnToolChangeOver),
		nameof(RetractMinimumTravelNoCrossingOver),
		nameof(RetractMinimumTravelOnCrossingOver),
		nameof(CoastAtEndLengthOver),
		nameof(WipeNozzleLengthOver),
		nameof(ExtrusionSpeedPOver),
		nameof(ExtraLengthPOver),
		nameof(ExtraLengthPOnToolChangeOver),
		nameof(ZhopPOver),
		nameof(EnablePrintCoolingOver),
		nameof(FirstLayersFanHeightOver),
		nameof(FirstLayersFanSpeedOver),
		nameof(RegularFanSpeedOver),
		nameof(MaximumFanSpeedOver),
		nameof(LayerTimeForMaxCoolingOver),
		nameof(EnableSlowDownAtShortPrintTimeLayerOver),
		nameof(MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver),
		nameof(DensityOver),
		nameof(CostPerSpoolOver),
		nameof(SpoolWeightOver),
		nameof(DescriptionOver)
	];
}
