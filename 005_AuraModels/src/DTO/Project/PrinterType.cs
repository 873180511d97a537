/*
 * Two printer types, stored as explicit values 0 and 1.
 */
namespace Aura.Models.DTO.Project
{
    public enum PrinterType
    {
        COMPOSER_A3 = 0,
        COMPOSER_A4 = 1,
    }
}
