/*
 * Marker groups for a part: a marker type plus 3D positions with optional normals. A custom
 * converter reads the type as a name or a number and writes it as a number.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Aura.Models.DTO.Project;
using Aura2.Aura.Models.Enums;

namespace Aura.Models.DTO.Project;

public class PartMarkerDataDTO
{
	[JsonConverter(typeof(MarkerDataTypeJsonConverter))]
	public MarkerDataType MarkerType { get; set; }

	/// <summary>
	/// Starts empty, so JSON that omits Positions yields an empty list.
	/// </summary>
	public List<PartMarkerPositionDTO> Positions { get; set; } = new();
}

public sealed class MarkerDataTypeJsonConverter : JsonConverter<MarkerDataType>
{
	public override MarkerDataType Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
	{
		// Names match without regard to case, and Enum.TryParse also accepts numeric strings such
		// as "2".
		if (reader.TokenType == JsonTokenType.String && Enum.TryParse(reader.GetString(), ignoreCase: true, out MarkerDataType parsed))
		{
			return parsed;
		}

		if (reader.TokenType == JsonTokenType.Number && reader.TryGetInt32(out int numeric))
		{
			// The int is cast without checking that it names a defined member.
			return (MarkerDataType)numeric;
		}

		// Any other token, such as null or a boolean, fails deserialization.
		throw new JsonException("Invalid MarkerDataType value.");
	}

	public override void Write(Utf8JsonWriter writer, MarkerDataType value, JsonSerializerOptions options)
	{
		writer.WriteNumberValue((int)value);
	}
}

public class PartMarkerPositionDTO
{
	public double X { get; set; }
	public double Y { get; set; }
	public double Z { get; set; }   
	public PartMarkerPositionNormalDTO? Normal { get; set; }
}

public class PartMarkerPositionNormalDTO
{
	public double X { get; set; }
	public double Y { get; set; }
	public double Z { get; set; }
}
