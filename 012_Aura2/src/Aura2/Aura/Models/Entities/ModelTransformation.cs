/*
 * Groups the optional mirror, rotation, scale and translation parts of a transformation. Each part
 * is null unless set, and Json.NET ignores null parts when writing or reading JSON, so only the
 * parts that are set appear in the JSON.
 */
using g3;
using Newtonsoft.Json;
using System.ComponentModel;
using System.IO.Compression;



namespace Aura2.Aura.Models.Entities;

public class ModelTransformation
{
	[DefaultValue(null)]
	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public Mirror Mirror { get; set; }

	[DefaultValue(null)]
	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public Rotation Rotation { get; set; }

	[DefaultValue(null)]
	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public Point3D Scale { get; set; }

	[DefaultValue(null)]
	[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
	public Point3D Translation { get; set; }
}
