/*
 * Loads meshes from model files, grouped by path, and centres a mesh on a plate of given width and
 * depth.
 */
using g3;

namespace Aura2.Aura.Engine.Util.Services
{
    public interface IMeshService
    {
        Task<List<(string ModelPath, List<IDeformableMesh> Meshes)>> LoadMeshesAsync(List<string> modelPaths);
        void CenterMesh(IDeformableMesh mesh, double buildPlateWidth, double buildPlateDepth);
    }
}
