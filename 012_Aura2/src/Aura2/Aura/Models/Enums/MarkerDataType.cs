/*
 * Seam marker kinds, split between plastic and fibre; SEAM_PLASTIC is zero.
 */
namespace Aura2.Aura.Models.Enums;

public enum MarkerDataType
{
    SEAM_PLASTIC,
    SEAM_FIBER,
}
