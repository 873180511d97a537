/*
 * Holds the output of one wall family: a name, outer and inner wall groups made of paths of model
 * segments, and the area left after the family. Both lists start empty and are filled through
 * their getters, while the residual starts as empty geometry and is settable only inside the
 * assembly.
 */
namespace Aura2.Aura.Engine.Util.GeometryBasics;

public sealed class ModelClassicWallFamilyPlan
{
	private readonly string _name = string.Empty;
	private readonly List<List<List<ModelPathSegmentD>>> _outers = new();
	private readonly List<List<List<ModelPathSegmentD>>> _inners = new();
	private SurfaceGeometryD _residualAfterFamily = SurfaceGeometryD.Empty;

	public string Name { get => _name; init => _name = value; }
	public List<List<List<ModelPathSegmentD>>> Outers => _outers;
	public List<List<List<ModelPathSegmentD>>> Inners => _inners;
	public SurfaceGeometryD ResidualAfterFamily { get => _residualAfterFamily; internal set => _residualAfterFamily = value; }
}
