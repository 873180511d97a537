/*
 * Holds three integers in a fixed-size array for one face.
 */
namespace Aura2.Slicer;

public class OptimizedFace
{
	public int[] vertexIndex = new int[3];
}
