using Aura.Printing.Domain.Entities;
using Microsoft.AspNetCore.Http;

namespace Aura.Printing.Domain.Services;

/// <summary>
/// Reads print data from an uploaded file.
/// </summary>
public interface IPrintDataExtractor
{
    /// <summary>
    ///     Retourne un groupe de données nécessaire a l'évaluation du ficher imprimé.
    /// </summary>
    /// <returns>
    ///     Le temps estimé de l'impression.
    ///     Les coordonnées des points d'impression.
    ///     Le nom du type d'imprimante.
    /// </returns>
    public Task<(
            TimeSpan? estimatedPrintTime,
            IEnumerable<MCData>? printedCoordonates,
            string? PrinterModel
            )>
        GetPrintData(IFormFile formFile);
}
