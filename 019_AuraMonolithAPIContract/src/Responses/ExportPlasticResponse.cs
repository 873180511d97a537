using Aura.Models.DTO.Settings;

namespace Aura.Monolith.API.Contract.Responses
{
    /// <summary>
    /// If request wasn't completed - data will be null
    /// </summary>
    public record ExportPlasticResponse(string FilePath, ExportPlasticData Data);
    /// <summary>
    /// TemplateType is sent together with the exported plastic settings in Data.
    /// </summary>
    public record ExportPlasticData(string TemplateType, PlasticDTO Data);
}
