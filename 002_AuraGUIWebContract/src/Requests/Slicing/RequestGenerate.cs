/*
 * Carries every input for one MediatR generation request that resolves to a SlicingResponse:
 * identifiers, parts, materials, extruders, slots, printer and optional typed profiles. The JSON
 * constructor fills the read-only properties, putting a fresh run id and an empty pause list in
 * place of absent ones. ProjectData reshapes parts, slot materials, settings and pauses into a
 * ProjectDataDTO on each read, and ResetOverFields uses reflection to null the writable "Over"
 * properties of every settings object it holds.
 */
using Aura.API.Contract.Internal.BaseResponse;
using Aura.Models.DTO.Project;
using Aura.Models.DTO.Settings;
using Aura.Models.DTO.Settings.TypedProfiles;
using MediatR;
using System.Text.Json.Serialization;

namespace Aura.GUI.Web.Contract.Requests.Slicing;

public class RequestGenerate : IRequest<SlicingResponse>
{
    public Guid CompanyId { get; }
    public Guid UserId { get; }
    public Guid ProjectId { get; }
    public Guid GenerationRunId { get; }
    public bool RegenerateBlocksOnly { get; }
    public string ProjectPath { get; }
    public string PrintMode { get; }
    public bool IsLargeModel { get; set; }
    public string PauseGCode { get; }
    /// <summary>
    /// The initializer gives an empty sequence even when the protected constructor is used, so
    /// PrintPauses is never null unless set afterwards.
    /// </summary>
    public IEnumerable<PrintPauseRequest> PrintPauses { get; } = Enumerable.Empty<PrintPauseRequest>();

    public IEnumerable<PartDTO> Parts { get; }
    public IEnumerable<SlotExtruderMaterialDTO> SlotExtruderMaterials { get; }
    public Aura.Models.DTO.Project.SettingsSetDTO SettingsSet { get; }
    
    /// <summary>
    /// Builds a new DTO on every read, enumerating Parts, SlotExtruderMaterials and PrintPauses
    /// again each time; ToList throws if Parts or SlotExtruderMaterials is null. Each pause maps to
    /// ProjectPrintPauseDTO as (PrintZUM, Reason, Message).
    /// </summary>
    public ProjectDataDTO ProjectData =>
        new(this.Parts.ToList(), this.SlotExtruderMaterials.ToList(), this.SettingsSet)
        {
            PrintPauses = this.PrintPauses
                .Select(pause => new ProjectPrintPauseDTO(pause.PrintZUM, pause.Reason, pause.Message))
                .ToList()
        };

    public IEnumerable<PlasticDTO> Plastics { get; }
    public IEnumerable<CompositeDTO> Composites { get; }

    public IEnumerable<ExtruderPDTO> ExtruderPs { get; }
    public IEnumerable<ExtruderCDTO> ExtruderCs { get; }

    public IEnumerable<SlotDTO> Slots { get; }
    public PrinterDTO Printer { get; }

    public SpeedyProfileDTO SpeedyProfile { get; }
    public ReinForcedProfileDTO ReinForcedProfile { get; }
    public FortifiedProfileDTO FortifiedProfile { get; }

    /// <summary>
    /// Leaves every property at its default except PrintPauses, and only derived types can call it.
    /// </summary>
    protected RequestGenerate()
    { }

    /// <summary>
    /// System.Text.Json binds these parameters to properties by name, so JSON that omits the
    /// optional ones gets the defaults listed here.
    /// </summary>
    [JsonConstructor]
    public RequestGenerate(
        Guid companyId,
        Guid userId,
        Guid projectId,
        string projectPath,
        string printMode,
        IEnumerable<PartDTO> parts,
        IEnumerable<SlotExtruderMaterialDTO> slotExtruderMaterials,
        Aura.Models.DTO.Project.SettingsSetDTO settingsSet,
        IEnumerable<PlasticDTO> plastics,
        IEnumerable<CompositeDTO> composites,
        IEnumerable<ExtruderPDTO> extruderPs,
        IEnumerable<ExtruderCDTO> extruderCs,
        IEnumerable<SlotDTO> slots,
        PrinterDTO printer,
        bool isLargeModel = false,
        SpeedyProfileDTO speedyProfile = null,
        ReinForcedProfileDTO reinForcedProfile = null,
        FortifiedProfileDTO fortifiedProfile = null,
        Guid generationRunId = default,
        IEnumerable<PrintPauseRequest> printPauses = null
        , string pauseGCode = null
        , bool regenerateBlocksOnly = false)
    {
        this.CompanyId = companyId;
        this.UserId = userId;
        this.ProjectId = projectId;
        // An omitted or empty run id becomes a new Guid, so two requests deserialized from the
        // same JSON without a run id end up with different GenerationRunIds.
        this.GenerationRunId = generationRunId == Guid.Empty ? Guid.NewGuid() : generationRunId;
        this.ProjectPath = projectPath;
        this.PrintMode = printMode;
        this.Parts = parts;
        this.SlotExtruderMaterials = slotExtruderMaterials;
        this.SettingsSet = settingsSet;
        this.Plastics = plastics;
        this.Composites = composites;
        this.ExtruderPs = extruderPs;
        this.ExtruderCs = extruderCs;
        this.Slots = slots;
        this.Printer = printer;
        this.IsLargeModel = isLargeModel;
        this.SpeedyProfile = speedyProfile;
        this.ReinForcedProfile = reinForcedProfile;
        this.FortifiedProfile = fortifiedProfile;
        // A null pause list becomes empty so ProjectData can call Select without a null check.
        this.PrintPauses = printPauses ?? Enumerable.Empty<PrintPauseRequest>();
        this.PauseGCode = pauseGCode;
        this.RegenerateBlocksOnly = regenerateBlocksOnly;
    }

    /// <summary>
    /// if the Settings (a.k.a. Subclass) are created from the the config
    /// in this case we do not require any information from the overproperty field
    /// => we need to clear them in all cases related to the RequestGenerateStream variant
    /// </summary>
    public void ResetOverFields()
    {
        // Collections are stored exactly as passed, so each one may be null and is skipped then; a
        // null element inside a collection would make GetType in ResetOverProperties throw.
        if (this.Plastics != null)
        {
            foreach (var plastic in this.Plastics)
            {
                this.ResetOverProperties(plastic);
            }
        }

        if (this.Composites != null)
        {
            foreach (var composite in this.Composites)
            {
                this.ResetOverProperties(composite);
            }
        }

        if (this.ExtruderPs != null)
        {
            foreach (var extruderP in this.ExtruderPs)
            {
                this.ResetOverProperties(extruderP);
            }
        }

        if (this.ExtruderCs != null)
        {
            foreach (var extruderC in this.ExtruderCs)
            {
                this.ResetOverProperties(extruderC);
            }
        }

        if (this.Slots != null)
        {
            foreach (var slot in this.Slots)
            {
                this.ResetOverProperties(slot);
            }
        }

        // The single settings objects and the three profiles are optional and are only reset when
        // present.
        if (this.Printer != null)
        {
            this.ResetOverProperties(this.Printer);
        }

        if (this.SpeedyProfile != null)
        {
            this.ResetOverProperties(this.SpeedyProfile);
        }

        if (this.ReinForcedProfile != null)
        {
            this.ResetOverProperties(this.ReinForcedProfile);
        }

        if (this.FortifiedProfile != null)
        {
            this.ResetOverProperties(this.FortifiedProfile);
        }
    }

    /// <summary>
    /// Looks at the runtime type's public instance properties whose names end in "Over". For
    /// example, a property named "SpeedOver" is cleared, while "Speed" and "Overhang" are left as
    /// they are.
    /// </summary>
    private void ResetOverProperties(
        object obj)
    {
        foreach (var overPropertyInfo in obj.GetType().GetProperties(
            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
            .Where(info => info.Name.EndsWith("Over")))
        {
            // Properties without a setter are skipped, because SetValue would throw on them.
            if (overPropertyInfo.CanWrite)
            {
                overPropertyInfo.SetValue(obj, null);
            }
        }
    }
}
