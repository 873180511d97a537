namespace Aura.Models.Entities;

/// <summary>
/// Kinds of profile a setting can be shown for.
/// </summary>
public enum ProfileType
{
    Infill,
    InfillPMicro,
    Bridge,
    InfillReplaceFiberPlasticSolid,
    Overhang,
    Process
}
