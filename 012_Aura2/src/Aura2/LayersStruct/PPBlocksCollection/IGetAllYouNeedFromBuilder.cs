using System.Collections.Generic;

using Aura2.LayersStruct.BlockFactory;
using Aura2.PostProcessors.Blocks;
using Aura2.SettingsDB.Models;

namespace Aura2.LayersStruct.PPBlocksCollection;

/// <summary>
/// Gives helpers read access to the builder's working state without handing over the builder
/// itself.
/// </summary>
public interface IGetAllYouNeedFromBuilder
{
    List<PPBlock> Blocks { get; }

    IBlockFactory BlockFactory { get; }

    SessionSet SessionSet { get; }

    /// <summary>
    /// Keyed by extruder number, like the Extruder fields in the settings classes below.
    /// </summary>
    Dictionary<int, double> LastExtrudeP { get; }

    TravelRetractionContextD GetTravelRetractionContext();
}
