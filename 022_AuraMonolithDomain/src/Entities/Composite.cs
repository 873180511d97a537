/*
 * Wraps the shared composite material model in an entity that adds a company, an optional user and
 * an optional project scope, and a record of where the entity came from. Every conversion into
 * this type goes through FromAuraModel: Create converts a freshly made shared model, and DeepCopy
 * converts the current instance. Both take the new id and scope from the ScopedId they receive.
 * ToAuraModel goes the other way, keeping every shared field and dropping the scope, Key and
 * origin members. Each base value and its nullable Over counterpart travel together unchanged
 * through the constructor and both conversions.
 */
using Aura.API.Contract;
using Aura2.Aura.Models.Enums;


namespace Aura.Monolith.Domain.Entities;

/// <summary>
/// Only the scope and origin members are declared here. Every material setting lives in the base
/// type and reaches it through the constructor's base call.
/// </summary>
public class Composite : Aura.Models.Entities.Composite, IScopedEntity
{
    /// <summary>
    /// Key is not a constructor parameter, and neither FromAuraModel nor ToAuraModel copies it.
    /// Every instance built here therefore starts with 0 until something assigns it. It is separate
    /// from the Guid id handed to the base.
    /// </summary>
    public int Key { get; set; }

    /// <summary>
    /// Readonly backing field, so outside the constructor it can be written only through the init
    /// accessor during object initialization.
    /// </summary>
    private readonly Guid _companyId;
    public virtual Guid CompanyId { get => _companyId; init => _companyId = value; }

    /// <summary>
    /// Unlike the company and project fields, this field is not readonly, so the user scope can be
    /// reassigned at any time through the public setter.
    /// </summary>
    private Guid? _userId;
    public virtual Guid? UserId { get => _userId; set => _userId = value; }

    /// <summary>
    /// Readonly like the company field. Moving a composite to another project after initialization
    /// means building a new instance, for example with DeepCopy and a different ScopedId.
    /// </summary>
    private readonly Guid? _projectId;
    public virtual Guid? ProjectId { get => _projectId; init => _projectId = value; }

    /// <summary>
    /// Defaults to ManualCreate when the constructor's optional argument is omitted. FromAuraModel
    /// also falls back to ManualCreate when its source is not this entity type.
    /// </summary>
    public CompositeSourceType SourceType { get; set; }

    /// <summary>
    /// Null unless it is passed to the constructor or copied by FromAuraModel from a source that is
    /// already this entity type.
    /// </summary>
    public Guid? SourceProjectId { get; set; }

    /// <summary>
    /// Follows the same rule as SourceProjectId: null unless it is given or copied from a source of
    /// this entity type.
    /// </summary>
    public Guid? OriginalApTemplateId { get; set; }

    /// <summary>
    /// Everything from edition to descriptionOver goes straight to the base constructor in the same
    /// order. Only the leading scope ids and the three trailing optional origin arguments are kept
    /// here. A field added to the base must also be added here, in FromAuraModel and in
    /// ToAuraModel, or it will be lost on conversion.
    /// </summary>
    public Composite(
        Guid id, Guid companyId, Guid? userId, Guid? projectId,
        Edition edition, bool isBelmetoApproved, int version,
        string name, string? nameOver,
        string fiberName, string? fiberNameOver,
        string fiberType, string? fiberTypeOver,
        string fiberManufacturer, string? fiberManufacturerOver,
        string plasticName, string? plasticNameOver,
        string plasticType, string? plasticTypeOver,
        string plasticManufacturer, string? plasticManufacturerOver,
        string color, string? colorOver,
        double fiberDiameter, double? fiberDiameterOver,
        double plasticDiameter, double? plasticDiameterOver,
        double extrusionMultiplierP, double? extrusionMultiplierPOver,
        int temperaturePrint, int? temperaturePrintOver,
        bool enablePreheat, bool? enablePreheatOver,
        int temperaturePreheat, int? temperaturePreheatOver,
        int bedTemperature, int? bedTemperatureOver,
        int chamberTemperature, int? chamberTemperatureOver,
        int temperatureWait, int? temperatureWaitOver,
        double firstLayersHeight, double? firstLayersHeightOver,
        int temperatureOnFLs, int? temperatureOnFLsOver,
        int bedTemperatureOnFLs, int? bedTemperatureOnFLsOver,
        bool enablePrintCooling, bool? enablePrintCoolingOver,
        int regularFanSpeed, int? regularFanSpeedOver,
        double firstLayersFanHeight, double? firstLayersFanHeightOver,
        int firstLayersFanSpeed, int? firstLayersFanSpeedOver,
        double retractionLengthOnTravel, double? retractionLengthOnTravelOver,
        double retractionLengthOnToolChange, double? retractionLengthOnToolChangeOver,
        int extrusionSpeedP, int? extrusionSpeedPOver,
        double extraLengthP, double? extraLengthPOver,
        double extraLengthPOnToolChange, double? extraLengthPOnToolChangeOver,
        int retractionSpeed, int? retractionSpeedOver,
        int extrusionSpeedF, int? extrusionSpeedFOver,
        double zHopF, double? zHopFOver,
        double zHopFPauseAdhesion, double? zHopFPauseAdhesionOver,
        double finishIroningDistance, double? finishIroningDistanceOver,
        double linearDensity, double? linearDensityOver,
        double costPerSpool, double? costPerSpoolOver,
        double fiberSpoolLength, double? fiberSpoolLengthOver,
        double primingLineHeight, double? primingLineHeightOver,
        double plasticDensity, double? plasticDensityOver,
        double plasticCostPerSpool, double? plasticCostPerSpoolOver,
        double plasticSpoolWeight, double? plasticSpoolWeightOver,
        string description, string? descriptionOver,
        CompositeSourceType sourceType = CompositeSourceType.ManualCreate, Guid? sourceProjectId = null, Guid? originalApTemplateId = null
    ) : base(id,
        edition, isBelmetoApproved, version,
        name, nameOver,
        fiberName, fiberNameOver,
        fiberType, fiberTypeOver,
        fiberManufacturer, fiberManufacturerOver,
        plasticName, plasticNameOver,
        plasticType, plasticTypeOver,
        plasticManufacturer, plasticManufacturerOver,
        color, colorOver,
        fiberDiameter, fiberDiameterOver,
        plasticDiameter, plasticDiameterOver,
        extrusionMultiplierP, extrusionMultiplierPOver,
        temperaturePrint, temperaturePrintOver,
        enablePreheat, enablePreheatOver,
        temperaturePreheat, temperaturePreheatOver,
        bedTemperature, bedTemperatureOver,
        chamberTemperature, chamberTemperatureOver,
        temperatureWait, temperatureWaitOver,
        firstLayersHeight, firstLayersHeightOver,
        temperatureOnFLs, temperatureOnFLsOver,
        bedTemperatureOnFLs, bedTemperatureOnFLsOver,
        enablePrintCooling, enablePrintCoolingOver,
        regularFanSpeed, regularFanSpeedOver,
        firstLayersFanHeight, firstLayersFanHeightOver,
        firstLayersFanSpeed, firstLayersFanSpeedOver,
        retractionLengthOnTravel, retractionLengthOnTravelOver,
        retractionLengthOnToolChange, retractionLengthOnToolChangeOver,
        extrusionSpeedP, extrusionSpeedPOver,
        extraLengthP, extraLengthPOver,
        extraLengthPOnToolChange, extraLengthPOnToolChangeOver,
        retractionSpeed, retractionSpeedOver,
        extrusionSpeedF, extrusionSpeedFOver,
        zHopF, zHopFOver,
        zHopFPauseAdhesion, zHopFPauseAdhesionOver,
        finishIroningDistance, finishIroningDistanceOver,
        linearDensity, linearDensityOver,
        costPerSpool, costPerSpoolOver,
        fiberSpoolLength, fiberSpoolLengthOver,
        primingLineHeight, primingLineHeightOver,
        plasticDensity, plasticDensityOver,
        plasticCostPerSpool, plasticCostPerSpoolOver,
        plasticSpoolWeight, plasticSpoolWeightOver,
        description, descriptionOver
        )
    {
        // Writes go to the backing fields directly, so any override of the virtual scope
        // properties takes no part in construction.
        this._companyId = companyId;
        this._userId = userId;
        this._projectId = projectId;
        // The three origin values are stored exactly as given, and both ids may be null.
        this.SourceType = sourceType;
        this.SourceProjectId = sourceProjectId;
        this.OriginalApTemplateId = originalApTemplateId;
    }

    /// <summary>
    /// Passing isAP replaces the approval flag on the copy; leaving it null keeps this instance's
    /// IsBelmetoApproved.
    /// </summary>
    public Composite DeepCopy(ScopedId targetId, bool? isAP = null)
    {
        // Because this instance is already this entity type, SourceType, SourceProjectId and
        // OriginalApTemplateId carry over. The id, company, user and project come from targetId,
        // and Key restarts at 0.
        Composite deepCopy = Composite.FromAuraModel(targetId, this, isAP);
        return deepCopy;
    }

    /// <summary>
    /// Produces a new entity with the shared model's default settings, placed in the given scope.
    /// </summary>
    public static Composite Create(ScopedId targetId)
    {
        // The shared model's own Create supplies every default value, and this entity adds only
        // scope and origin to them.
        Aura.Models.Entities.Composite auraComposite = Aura.Models.Entities.Composite.Create();

        // Unless the returned object is itself this entity type, FromAuraModel applies its
        // fallback origin values here: ManualCreate and two null ids.
        return Composite.FromAuraModel(targetId, auraComposite);
    }

    /// <summary>
    /// isAP, when given, overrides the source's IsBelmetoApproved; null keeps it.
    /// </summary>
    public static Composite FromAuraModel(ScopedId targetId, Aura.Models.Entities.Composite composite, bool? isAP = null)
    {
        // Splits targetId into the new id and the three scope values. The first value becomes the
        // entity's id, so the source composite's own id is never reused.
        var (uid, companyId, userId, projectId) = targetId;

        // The as cast yields null for a plain shared model. The null-conditional reads at the end
        // of the call then give ManualCreate and two null ids.
        Monolith.Domain.Entities.Composite? monolithComposite = composite as Monolith.Domain.Entities.Composite;

        // Arguments must stay in the constructor's parameter order. Many neighbours share a type,
        // such as string pairs and double pairs, so a swapped pair would still compile and
        // silently move values between settings.
        return new Composite(
        uid, companyId, userId, projectId,
        composite.Edition,
        isAP ?? composite.IsBelmetoApproved,
        composite.Version,
        composite.Name,
        composite.NameOver,
        composite.FiberName,
        composite.FiberNameOver,
        composite.FiberType,
        composite.FiberTypeOver,
        composite.FiberManufacturer,
        composite.FiberManufacturerOver,
        composite.PlasticName,
        composite.PlasticNameOver,
        composite.PlasticType,
        composite.PlasticTypeOver,
        composite.PlasticManufacturer,
        composite.PlasticManufacturerOver,
        composite.Color,
        composite.ColorOver,
        composite.FiberDiameter,
        composite.FiberDiameterOver,
        composite.PlasticDiameter,
        composite.PlasticDiameterOver,
        composite.ExtrusionMultiplierP,
        composite.ExtrusionMultiplierPOver,
        composite.TemperaturePrint,
        composite.TemperaturePrintOver,
        composite.EnablePreheat,
        composite.EnablePreheatOver,
        composite.TemperaturePreheat,
        composite.TemperaturePreheatOver,
        composite.BedTemperature,
        composite.BedTemperatureOver,
        composite.ChamberTemperature,
        composite.ChamberTemperatureOver,
        composite.TemperatureWait,
        composite.TemperatureWaitOver,
        composite.FirstLayersHeight,
        composite.FirstLayersHeightOver,
        composite.TemperatureOnFLs,
        composite.TemperatureOnFLsOver,
        composite.BedTemperatureOnFLs,
        composite.BedTemperatureOnFLsOver,
        composite.EnablePrintCooling,
        composite.EnablePrintCoolingOver,
        composite.RegularFanSpeed,
        composite.RegularFanSpeedOver,
        composite.FirstLayersFanHeight,
        composite.FirstLayersFanHeightOver,
        composite.FirstLayersFanSpeed,
        composite.FirstLayersFanSpeedOver,
        composite.RetractionLengthOnTravel,
        composite.RetractionLengthOnTravelOver,
        composite.RetractionLengthOnToolChange,
        composite.RetractionLengthOnToolChangeOver,
        composite.ExtrusionSpeedP,
        composite.ExtrusionSpeedPOver,
        composite.ExtraLengthP,
        composite.ExtraLengthPOver,
        composite.ExtraLengthPOnToolChange,
        composite.ExtraLengthPOnToolChangeOver,
        composite.RetractionSpeed,
        composite.RetractionSpeedOver,
        composite.ExtrusionSpeedF,
        composite.ExtrusionSpeedFOver,
        composite.ZHopF,
        composite.ZHopFOver,
        composite.ZHopFPauseAdhesion,
        composite.ZHopFPauseAdhesionOver,
        composite.FinishIroningDistance,
        composite.FinishIroningDistanceOver,
        composite.LinearDensity,
        composite.LinearDensityOver,
        composite.CostPerSpool,
        composite.CostPerSpoolOver,
        composite.FiberSpoolLength,
        composite.FiberSpoolLengthOver,
        composite.PrimingLineHeight,
        composite.PrimingLineHeightOver,
        composite.PlasticDensity,
        composite.PlasticDensityOver,
        composite.PlasticCostPerSpool,
        composite.PlasticCostPerSpoolOver,
        composite.PlasticSpoolWeight,
        composite.PlasticSpoolWeightOver,
        composite.Description,
        composite.DescriptionOver,
        monolithComposite?.SourceType ?? CompositeSourceType.ManualCreate,
        monolithComposite?.SourceProjectId,
        monolithComposite?.OriginalApTemplateId
        );
    }

    /// <summary>
    /// Converts back to the shared model under the given id. Company, user, project, Key and the
    /// three origin members have no place in the shared constructor and are dropped. If the result
    /// is fed back into FromAuraModel, scope comes only from the new ScopedId, and origin falls
    /// back to ManualCreate with null ids.
    /// </summary>
    public static Aura.Models.Entities.Composite ToAuraModel(Guid id, Composite composite, bool? isAP = null)
    {
        // For example, with isAP false and a source whose IsBelmetoApproved is true, the result
        // gets false; with isAP null it gets true. A null composite fails with a
        // NullReferenceException at the first member access.
        return new Aura.Models.Entities.Composite(
        id,
        composite.Edition,
        isAP ?? composite.IsBelmetoApproved,
        composite.Version,
        composite.Name,
        composite.NameOver,
        composite.FiberName,
        composite.FiberNameOver,
        composite.FiberType,
        composite.FiberTypeOver,
        composite.FiberManufacturer,
        composite.FiberManufacturerOver,
        composite.PlasticName,
        composite.PlasticNameOver,
        composite.PlasticType,
        composite.PlasticTypeOver,
        composite.PlasticManufacturer,
        composite.PlasticManufacturerOver,
        composite.Color,
        composite.ColorOver,
        composite.FiberDiameter,
        composite.FiberDiameterOver,
        composite.PlasticDiameter,
        composite.PlasticDiameterOver,
        composite.ExtrusionMultiplierP,
        composite.ExtrusionMultiplierPOver,
        composite.TemperaturePrint,
        composite.TemperaturePrintOver,
        composite.EnablePreheat,
        composite.EnablePreheatOver,
        composite.TemperaturePreheat,
        composite.TemperaturePreheatOver,
        composite.BedTemperature,
        composite.BedTemperatureOver,
        composite.ChamberTemperature,
        composite.ChamberTemperatureOver,
        composite.TemperatureWait,
        composite.TemperatureWaitOver,
        composite.FirstLayersHeight,
        composite.FirstLayersHeightOver,
        composite.TemperatureOnFLs,
        composite.TemperatureOnFLsOver,
        composite.BedTemperatureOnFLs,
        composite.BedTemperatureOnFLsOver,
        composite.EnablePrintCooling,
        composite.EnablePrintCoolingOver,
        composite.RegularFanSpeed,
        composite.RegularFanSpeedOver,
        composite.FirstLayersFanHeight,
        composite.FirstLayersFanHeightOver,
        composite.FirstLayersFanSpeed,
        composite.FirstLayersFanSpeedOver,
        composite.RetractionLengthOnTravel,
        composite.RetractionLengthOnTravelOver,
        composite.RetractionLengthOnToolChange,
        composite.RetractionLengthOnToolChangeOver,
        composite.ExtrusionSpeedP,
        composite.ExtrusionSpeedPOver,
        composite.ExtraLengthP,
        composite.ExtraLengthPOver,
        composite.ExtraLengthPOnToolChange,
        composite.ExtraLengthPOnToolChangeOver,
        composite.RetractionSpeed,
        composite.RetractionSpeedOver,
        composite.ExtrusionSpeedF,
        composite.ExtrusionSpeedFOver,
        composite.ZHopF,
        composite.ZHopFOver,
        composite.ZHopFPauseAdhesion,
        composite.ZHopFPauseAdhesionOver,
        composite.FinishIroningDistance,
        composite.FinishIroningDistanceOver,
        composite.LinearDensity,
        composite.LinearDensityOver,
        composite.CostPerSpool,
        composite.CostPerSpoolOver,
        composite.FiberSpoolLength,
        composite.FiberSpoolLengthOver,
        composite.PrimingLineHeight,
        composite.PrimingLineHeightOver,
        composite.PlasticDensity,
        composite.PlasticDensityOver,
        composite.PlasticCostPerSpool,
        composite.PlasticCostPerSpoolOver,
        composite.PlasticSpoolWeight,
        composite.PlasticSpoolWeightOver,
        composite.Description,
        composite.DescriptionOver
        );
    }

    #region AP

    /// <summary>
    /// Nested in Composite, so inside this class the name CompositeSourceType resolves to this enum
    /// ahead of any same-named type brought in by the using directives. The members carry implicit
    /// values 0 through 4 in declaration order.
    /// </summary>
    public enum CompositeSourceType
    {
        /// <summary>
        /// Value 0, so it is also default(CompositeSourceType). It serves as both the constructor
        /// default and FromAuraModel's fallback.
        /// </summary>
        ManualCreate,
        TempProjectCache,
        FromDb,
        Regular,
        /// <summary>
        /// Value 4. Because the values are implicit, inserting a member earlier in the list shifts
        /// the number of every member after it, which matters wherever these numbers are stored.
        /// </summary>
        Scratch
    }

    #endregion
}
