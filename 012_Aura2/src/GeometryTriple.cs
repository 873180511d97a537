/*
 * Holds three surface geometries as one immutable record. Values are set through the constructor
 * or the init accessors, so callers can make altered copies with a with expression. Being a
 * record, two triples are equal when their three fields are equal.
 */
using Aura2.Aura.Engine.Util.GeometryBasics;

internal sealed record class GeometryTriple
{
	private readonly SurfaceGeometryD firstGeometry;
	private readonly SurfaceGeometryD secondGeometry;
	private readonly SurfaceGeometryD thirdGeometry;

	/// <summary>
	/// One shared instance whose three parts are all SurfaceGeometryD.Empty.
	/// </summary>
	private static readonly GeometryTriple defaultInstance = new GeometryTriple(SurfaceGeometryD.Empty, SurfaceGeometryD.Empty, SurfaceGeometryD.Empty);

	public SurfaceGeometryD First
	{
		get
		{
			return this.firstGeometry;
		}
		init
		{
			firstGeometry = value;
		}
	}

	public SurfaceGeometryD Second
	{
		get
		{
			return this.secondGeometry;
		}
		init
		{
			secondGeometry = value;
		}
	}

	public SurfaceGeometryD Third
	{
		get
		{
			return this.thirdGeometry;
		}
		init
		{
			thirdGeometry = value;
		}
	}

	internal static GeometryTriple Default
	{
		get
		{
			return defaultInstance;
		}
	}

	public GeometryTriple(SurfaceGeometryD first, SurfaceGeometryD second, SurfaceGeometryD third)
	{
		firstGeometry = first;
		secondGeometry = second;
		thirdGeometry = third;
	}
}
