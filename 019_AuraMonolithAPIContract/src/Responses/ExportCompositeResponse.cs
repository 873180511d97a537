using Aura.Models.DTO.Settings;

namespace Aura.Monolith.API.Contract.Responses {
    /// <summary>
    /// If request wasn't completed - data will be null
    /// </summary>
    public record ExportCompositeResponse(string FilePath, ExportCompositeData Data);
    /// <summary>
    /// TemplateType is sent together with the exported composite settings in Data.
    /// </summary>
    public record ExportCompositeData(string TemplateType, CompositeDTO Data);
}
