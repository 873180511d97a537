/*
 * Converts an array of LayersAndFanSpeedsModel to JSON text and back with System.Text.Json. A null
 * array is written as an empty JSON array, and null, blank or JSON null input reads back as an
 * empty array, never null.
 */
using Aura.Models.Entities;
using System.Text.Json;

namespace Aura.Models.Helpers
{
    public static class ProfileLayersAndFanSpeedsArrayConverter
    {
        public static string Serialize(LayersAndFanSpeedsModel[] value)
        {
            return JsonSerializer.Serialize(value ?? []);
        }

        public static LayersAndFanSpeedsModel[] Deserialize(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return [];

            return JsonSerializer.Deserialize<LayersAndFanSpeedsModel[]>(value) ?? [];
        }
    }
}
