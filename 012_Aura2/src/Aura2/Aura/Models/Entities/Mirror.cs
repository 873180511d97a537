/*
 * Plain settable mirroring flags, one for each axis X, Y and Z, all false by default.
 */
using g3;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;





namespace Aura2.Aura.Models.Entities;

public class Mirror
{
	public bool X { get; set; }

	public bool Y { get; set; }

	public bool Z { get; set; }
}
