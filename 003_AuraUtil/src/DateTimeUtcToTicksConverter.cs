/*
 * Stores DateTime as raw Ticks and reads it back marked UTC; the Kind of the value written is
 * ignored.
 */
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Aura.Util;

public class DateTimeUtcToTicksConverter : ValueConverter<DateTime, long>
{
    public DateTimeUtcToTicksConverter(ConverterMappingHints? mappingHints = null)
        : base(
            v => v.Ticks,
            v => new DateTime(v, DateTimeKind.Utc),
            mappingHints)
    {
    }
}
