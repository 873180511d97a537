/*
 * Printer motion layouts; CoreXY is zero and therefore the default.
 */
namespace Aura2.Aura.Models.Enums;

public enum KinematicsType
{
    CoreXY,
    Cartesian
}
