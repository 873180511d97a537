/*
 * Wraps the shared plastic settings model in an entity that adds company, user and project scope,
 * plus a record of where the settings came from. Every setting goes through the base constructor,
 * and the derived constructor then stores the scope and source values. FromAuraModel is the one
 * copying path. Create feeds it the base model's Create() result and DeepCopy feeds it the current
 * instance, so both give the new object the identity carried by a ScopedId. ToAuraModel goes the
 * other way: it builds a bare base model under a chosen id and drops the scope and source data.
 */
using Aura.API.Contract;
using Aura.Models.Entities;
using Aura2.Aura.Models.Enums;

namespace Aura.Monolith.Domain.Entities;

/// <summary>
/// Adds ownership scope and source tracking to the base model, which holds the printing settings
/// themselves.
/// </summary>
public class Plastic : Models.Entities.Plastic, IScopedEntity
{
    /// <summary>
    /// Readonly, so only the constructor or the init accessor of CompanyId can write it, and the
    /// company scope is fixed once the object exists.
    /// </summary>
    private readonly Guid _companyId;
    /// <summary>
    /// Nullable, so a plastic can exist with no project; like the company, it is fixed after
    /// construction.
    /// </summary>
    private readonly Guid? _projectId;

    /// <summary>
    /// Unlike company and project, the user scope stays mutable after construction through the
    /// UserId setter.
    /// </summary>
    private Guid? _userId;

    
    /// <summary>
    /// Plain settable integer, separate from the Guid id passed to the base; the constructor never
    /// assigns it, so every instance built here starts at 0.
    /// </summary>
    public int Key { get; set; }
    /// <summary>
    /// An init accessor runs after the constructor body, so an object initializer can replace the
    /// company the constructor stored.
    /// </summary>
    public virtual Guid CompanyId {
        get => _companyId;
        init => _companyId = value;
    }
    public virtual Guid? UserId {
        get => _userId;
        set => _userId = value;
    }
    public virtual Guid? ProjectId {
        get => _projectId;
        init => _projectId = value;
    }

    // 记录来源类型和来源信息
    public PlasticSourceType SourceType { get; set; }

    /// <summary>
    /// Together with OriginalApTemplateId, this is set only from the constructor arguments or by
    /// direct assignment, and defaults to null.
    /// </summary>
    public Guid? SourceProjectId { get; set; }

    /// <summary>
    /// FromAuraModel carries this and SourceProjectId across only when its input is this derived
    /// type; a plain base model yields null for both.
    /// </summary>
    public Guid? OriginalApTemplateId { get; set; }

    /// <summary>
    /// Each setting comes paired with a nullable ...Over value, and all of them pass positionally
    /// to the base. The argument order must therefore match the base constructor exactly; swapping
    /// two same-typed arguments would compile and silently mix settings. The last three parameters
    /// default to manual creation with no source project or template.
    /// </summary>
    public Plastic(
        Guid id, Guid companyId, Guid? userId, Guid? projectId,
        Edition edition,
        bool isBelmetoApproved, int version,
        string name, string? nameOver, string plasticType, string? plasticTypeOver,
        string manufacturer, string? manufacturerOver,
        string color, string? colorOver,
        double filamentDiameter, double? filamentDiameterOver,
        double extrusionMultiplierP, double? extrusionMultiplierPOver,
        int temperaturePrint, int? temperaturePrintOver,
        int temperatureOnFLs, int? temperatureOnFLsOver,
        int temperatureWait, int? temperatureWaitOver,
        bool enablePreheat, bool? enablePreheatOver,
        int temperaturePreheat, int? temperaturePreheatOver,
        int bedTemperature, int? bedTemperatureOver,
        int chamberTemperature, int? chamberTemperatureOver,
        int bedTemperatureOnFLs, int? bedTemperatureOnFLsOver,
        double firstLayersHeight, double? firstLayersHeightOver,
        int retractionSpeed, int? retractionSpeedOver,
        double retractionLengthOnTravel, double? retractionLengthOnTravelOver,
        double retractionLengthOnToolChange, double? retractionLengthOnToolChangeOver,
        double retractMinimumTravelNoCrossing, double? retractMinimumTravelNoCrossingOver,
        double retractMinimumTravelOnCrossing, double? retractMinimumTravelOnCrossingOver,
        double coastAtEndLength, double? coastAtEndLengthOver,
        double wipeNozzleLength, double? wipeNozzleLengthOver,
        int extrusionSpeedP, int? extrusionSpeedPOver,
        double extraLengthP, double? extraLengthPOver,
        double extraLengthPOnToolChange, double? extraLengthPOnToolChangeOver,
        double zhopP, double? zhopPOver,
        bool enablePrintCooling, bool? enablePrintCoolingOver,
        double firstLayersFanHeight, double? firstLayersFanHeightOver,
        int firstLayersFanSpeed, int? firstLayersFanSpeedOver,
        int regularFanSpeed, int? regularFanSpeedOver,
        int maximumFanSpeed, int? maximumFanSpeedOver,
        int layerTimeForMaxCooling, int? layerTimeForMaxCoolingOver,
        bool enableSlowDownAtShortPrintTimeLayer, bool? enableSlowDownAtShortPrintTimeLayerOver,
        double minPrintSpeedForSlowDownAtShortPrintTimeLayer, double? minPrintSpeedForSlowDownAtShortPrintTimeLayerOver,
        double density, double? densityOver,
        double costPerSpool, double? costPerSpoolOver,
        double spoolWeight, double? spoolWeightOver,
        string description, string? descriptionOver,
        PlasticSourceType sourceType = PlasticSourceType.ManualCreate,
        Guid? sourceProjectId = null,
        Guid? originalApTemplateId = null
    ) : base(
        id, edition, isBelmetoApproved, version,
        name, nameOver, plasticType, plasticTypeOver,
        manufacturer, manufacturerOver,
        color, colorOver,
        filamentDiameter, filamentDiameterOver,
        extrusionMultiplierP, extrusionMultiplierPOver,
        temperaturePrint, temperaturePrintOver,
        temperatureOnFLs, temperatureOnFLsOver,
        temperatureWait, temperatureWaitOver,
        enablePreheat, enablePreheatOver,
        temperaturePreheat, temperaturePreheatOver,
        bedTemperature, bedTemperatureOver,
        chamberTemperature, chamberTemperatureOver,
        bedTemperatureOnFLs, bedTemperatureOnFLsOver,
        firstLayersHeight, firstLayersHeightOver,
        retractionSpeed, retractionSpeedOver,
        retractionLengthOnTravel, retractionLengthOnTravelOver,
        retractionLengthOnToolChange, retractionLengthOnToolChangeOver,
        retractMinimumTravelNoCrossing, retractMinimumTravelNoCrossingOver,
        retractMinimumTravelOnCrossing, retractMinimumTravelOnCrossingOver,
        coastAtEndLength, coastAtEndLengthOver,
        wipeNozzleLength, wipeNozzleLengthOver,
        extrusionSpeedP, extrusionSpeedPOver,
        extraLengthP, extraLengthPOver,
        extraLengthPOnToolChange, extraLengthPOnToolChangeOver,
        zhopP, zhopPOver,
        enablePrintCooling, enablePrintCoolingOver,
        firstLayersFanHeight, firstLayersFanHeightOver,
        firstLayersFanSpeed, firstLayersFanSpeedOver,
        regularFanSpeed, regularFanSpeedOver,
        maximumFanSpeed, maximumFanSpeedOver,
        layerTimeForMaxCooling, layerTimeForMaxCoolingOver,
        enableSlowDownAtShortPrintTimeLayer, enableSlowDownAtShortPrintTimeLayerOver,
        minPrintSpeedForSlowDownAtShortPrintTimeLayer, minPrintSpeedForSlowDownAtShortPrintTimeLayerOver,
        density, densityOver,
        costPerSpool, costPerSpoolOver,
        spoolWeight, spoolWeightOver,
        description, descriptionOver
    ) 
    {
        // Scope and source values are stored only after the base constructor has finished, so the
        // base never receives them.
        _companyId = companyId;
        _userId = userId;
        _projectId = projectId;
        SourceType = sourceType;
        SourceProjectId = sourceProjectId;
        OriginalApTemplateId = originalApTemplateId;
    }

    /// <summary>
    /// Copies this instance's settings and source information under the identity in targetId. A
    /// non-null isAP replaces the approval flag, and null keeps the current one; for example,
    /// passing false for an approved plastic yields an unapproved copy.
    /// </summary>
    public Plastic DeepCopy(ScopedId targetId, bool? isAP = null)
    {
        return FromAuraModel(targetId, this, isAP);
    }

    /// <summary>
    /// Starts from whatever defaults the base Create() produces, then applies the scope from
    /// targetId. That object is not this derived type, so the source type becomes ManualCreate and
    /// both source ids are null.
    /// </summary>
    public static Plastic Create(ScopedId targetId)
    {
        return FromAuraModel(targetId, Models.Entities.Plastic.Create());
    }
       
    /// <summary>
    /// Accepts either a base model or this derived type. Settings are always read from the
    /// argument, while identity and scope always come from targetId, never from the argument.
    /// </summary>
    public static Plastic FromAuraModel(ScopedId targetId, Models.Entities.Plastic plastic, bool? isAP = null)
    {
        // The as cast yields null when the argument is only a base model. The null-conditional
        // reads at the end of the argument list then fall back to ManualCreate and null source
        // ids.
        var auraPlastic = plastic as Plastic;

        // The four deconstructed values go positionally to id, companyId, userId and projectId, so
        // this order has to stay aligned with the constructor.
        var (pid, cid, uid, projId) = targetId;

        // The approval argument uses isAP ?? plastic.IsBelmetoApproved: null keeps the source's
        // flag and true or false overrides it. Edition and Version are copied unchanged.
        return new Plastic(
            pid, cid, uid, projId,
            plastic.Edition,
            isAP ?? plastic.IsBelmetoApproved, plastic.Version,
            plastic.Name, plastic.NameOver, plastic.PlasticType, plastic.PlasticTypeOver,
            plastic.Manufacturer, plastic.ManufacturerOver, plastic.Color, plastic.ColorOver,
            plastic.FilamentDiameter, plastic.FilamentDiameterOver,
            plastic.ExtrusionMultiplierP, plastic.ExtrusionMultiplierPOver,
            plastic.TemperaturePrint, plastic.TemperaturePrintOver,
            plastic.TemperatureOnFLs, plastic.TemperatureOnFLsOver,
            plastic.TemperatureWait, plastic.TemperatureWaitOver,
            plastic.EnablePreheat, plastic.EnablePreheatOver,
            plastic.TemperaturePreheat, plastic.TemperaturePreheatOver,
            plastic.BedTemperature, plastic.BedTemperatureOver,
            plastic.ChamberTemperature, plastic.ChamberTemperatureOver,
            plastic.BedTemperatureOnFLs, plastic.BedTemperatureOnFLsOver,
            plastic.FirstLayersHeight, plastic.FirstLayersHeightOver,
            plastic.RetractionSpeed, plastic.RetractionSpeedOver,
            plastic.RetractionLengthOnTravel, plastic.RetractionLengthOnTravelOver,
            plastic.RetractionLengthOnToolChange, plastic.RetractionLengthOnToolChangeOver,
            plastic.RetractMinimumTravelNoCrossing, plastic.RetractMinimumTravelNoCrossingOver,
            plastic.RetractMinimumTravelOnCrossing, plastic.RetractMinimumTravelOnCrossingOver,
            plastic.CoastAtEndLength, plastic.CoastAtEndLengthOver,
            plastic.WipeNozzleLength, plastic.WipeNozzleLengthOver,
            plastic.ExtrusionSpeedP, plastic.ExtrusionSpeedPOver,
            plastic.ExtraLengthP, plastic.ExtraLengthPOver,
            plastic.ExtraLengthPOnToolChange, plastic.ExtraLengthPOnToolChangeOver,
            plastic.ZhopP, plastic.ZhopPOver,
            plastic.EnablePrintCooling, plastic.EnablePrintCoolingOver,
            plastic.FirstLayersFanHeight, plastic.FirstLayersFanHeightOver,
            plastic.FirstLayersFanSpeed, plastic.FirstLayersFanSpeedOver,
            plastic.RegularFanSpeed, plastic.RegularFanSpeedOver,
            plastic.MaximumFanSpeed, plastic.MaximumFanSpeedOver,
            plastic.LayerTimeForMaxCooling, plastic.LayerTimeForMaxCoolingOver,
            plastic.EnableSlowDownAtShortPrintTimeLayer, plastic.EnableSlowDownAtShortPrintTimeLayerOver,
            plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayer, plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver,
            plastic.Density, plastic.DensityOver,
            plastic.CostPerSpool, plastic.CostPerSpoolOver,
            plastic.SpoolWeight, plastic.SpoolWeightOver,
            plastic.Description, plastic.DescriptionOver,
            auraPlastic?.SourceType ?? PlasticSourceType.ManualCreate,
            auraPlastic?.SourceProjectId,
            auraPlastic?.OriginalApTemplateId
        )
        {
            // These three settings are not constructor parameters, so they are copied in the
            // object initializer. Dropping one here would leave every copy with whatever value the
            // base constructor sets.
            RetractBeforeWipePercent = plastic.RetractBeforeWipePercent,  // 复制 RetractBeforeWipePercent 值
            MaxVolumetricSpeed = plastic.MaxVolumetricSpeed,  // 复制 MaxVolumetricSpeed 值
            MaxVolumetricSpeedOver = plastic.MaxVolumetricSpeedOver,  // 复制 MaxVolumetricSpeedOver 值

        };
    }
    
    /// <summary>
    /// Builds a plain base model with the given id. Company, user, project, Key and the source
    /// fields have no place in the base type and are lost, so passing the result back through
    /// FromAuraModel gives ManualCreate with null source ids. isAP overrides the approval flag in
    /// the same way as in FromAuraModel.
    /// </summary>
    public static Models.Entities.Plastic ToAuraModel(Guid id, Plastic plastic, bool? isAP = null) => new(
        id,
        plastic.Edition,
        isAP ?? plastic.IsBelmetoApproved, plastic.Version,
        plastic.Name, plastic.NameOver, plastic.PlasticType, plastic.PlasticTypeOver,
        plastic.Manufacturer, plastic.ManufacturerOver, plastic.Color, plastic.ColorOver,
        plastic.FilamentDiameter, plastic.FilamentDiameterOver,
        plastic.ExtrusionMultiplierP, plastic.ExtrusionMultiplierPOver,
        plastic.TemperaturePrint, plastic.TemperaturePrintOver,
        plastic.TemperatureOnFLs, plastic.TemperatureOnFLsOver,
        plastic.TemperatureWait, plastic.TemperatureWaitOver,
        plastic.EnablePreheat, plastic.EnablePreheatOver,
        plastic.TemperaturePreheat, plastic.TemperaturePreheatOver,
        plastic.BedTemperature, plastic.BedTemperatureOver,
        plastic.ChamberTemperature, plastic.ChamberTemperatureOver,
        plastic.BedTemperatureOnFLs, plastic.BedTemperatureOnFLsOver,
        plastic.FirstLayersHeight, plastic.FirstLayersHeightOver,
        plastic.RetractionSpeed, plastic.RetractionSpeedOver,
        plastic.RetractionLengthOnTravel, plastic.RetractionLengthOnTravelOver,
        plastic.RetractionLengthOnToolChange, plastic.RetractionLengthOnToolChangeOver,
        plastic.RetractMinimumTravelNoCrossing, plastic.RetractMinimumTravelNoCrossingOver,
        plastic.RetractMinimumTravelOnCrossing, plastic.RetractMinimumTravelOnCrossingOver,
        plastic.CoastAtEndLength, plastic.CoastAtEndLengthOver,
        plastic.WipeNozzleLength, plastic.WipeNozzleLengthOver,
        plastic.ExtrusionSpeedP, plastic.ExtrusionSpeedPOver,
        plastic.ExtraLengthP, plastic.ExtraLengthPOver,
        plastic.ExtraLengthPOnToolChange, plastic.ExtraLengthPOnToolChangeOver,
        plastic.ZhopP, plastic.ZhopPOver,
        plastic.EnablePrintCooling, plastic.EnablePrintCoolingOver,
        plastic.FirstLayersFanHeight, plastic.FirstLayersFanHeightOver,
        plastic.FirstLayersFanSpeed, plastic.FirstLayersFanSpeedOver,
        plastic.RegularFanSpeed, plastic.RegularFanSpeedOver,
        plastic.MaximumFanSpeed, plastic.MaximumFanSpeedOver,
        plastic.LayerTimeForMaxCooling, plastic.LayerTimeForMaxCoolingOver,
        plastic.EnableSlowDownAtShortPrintTimeLayer, plastic.EnableSlowDownAtShortPrintTimeLayerOver,
        plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayer, plastic.MinPrintSpeedForSlowDownAtShortPrintTimeLayerOver,
        plastic.Density, plastic.DensityOver,
        plastic.CostPerSpool, plastic.CostPerSpoolOver,
        plastic.SpoolWeight, plastic.SpoolWeightOver,
        plastic.Description, plastic.DescriptionOver
    )
    {
        // Mirrors the initializer in FromAuraModel; both lists must change together whenever a
        // setting lives outside the constructor.
        RetractBeforeWipePercent = plastic.RetractBeforeWipePercent,  
        MaxVolumetricSpeed = plastic.MaxVolumetricSpeed,  
        MaxVolumetricSpeedOver = plastic.MaxVolumetricSpeedOver
    };

    /// <summary>
    /// Nested inside Plastic, so within this class the name resolves to this enum and not to any
    /// same-named type from the using directives. Members after TempProjectCache continue counting
    /// from 1: External is 2, FromDb 3 and Original 4. Inserting a member before them would shift
    /// those numbers.
    /// </summary>
    public enum PlasticSourceType
    {
        /// <summary>
        /// Being the zero value, ManualCreate is also default(PlasticSourceType), as well as the
        /// fallback used by the constructor and by FromAuraModel.
        /// </summary>
        ManualCreate = 0,
        TempProjectCache = 1,
        External,
        FromDb,
        Original
    }
    
}
