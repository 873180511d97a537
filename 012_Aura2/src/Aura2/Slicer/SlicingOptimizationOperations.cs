using System.Collections.Generic;

namespace Aura2.Slicer
{
    /// <summary>
    /// Mesh clean-up run by TriangleEntity.SetTriangles once the shared vertices and faces are
    /// built: faces are turned to one winding per connected shell, facing outwards, and vertices
    /// no face uses are dropped.
    /// </summary>
    internal static class SlicingOptimizationOperations
    {
        public static void OrientAndOptimizeMesh(List<Triangle> triangles, List<OptimizedPoint3> vertices, List<OptimizedFace> faces)
        {
            OrientFaces(vertices, faces);
            RemoveUnusedVertices(vertices, faces);
        }

        private static void OrientFaces(List<OptimizedPoint3> vertices, List<OptimizedFace> faces)
        {
            // Each undirected edge lists the faces that use it.
            var edgeFaces = new Dictionary<(int, int), List<int>>();
            for (int f = 0; f < faces.Count; f++)
            {
                for (int i = 0; i < 3; i++)
                {
                    var key = EdgeKey(faces[f].vertexIndex[i], faces[f].vertexIndex[(i + 1) % 3]);
                    if (!edgeFaces.TryGetValue(key, out var list))
                        edgeFaces[key] = list = new List<int>();
                    list.Add(f);
                }
            }

            var visited = new bool[faces.Count];
            for (int start = 0; start < faces.Count; start++)
            {
                if (visited[start]) continue;

                // Walk the shell: a neighbour that runs a shared edge in the same direction as the
                // face it was reached from is flipped.
                var shell = new List<int>();
                var queue = new Queue<int>();
                queue.Enqueue(start);
                visited[start] = true;
                while (queue.Count > 0)
                {
                    int f = queue.Dequeue();
                    shell.Add(f);
                    for (int i = 0; i < 3; i++)
                    {
                        int a = faces[f].vertexIndex[i];
                        int b = faces[f].vertexIndex[(i + 1) % 3];
                        foreach (int n in edgeFaces[EdgeKey(a, b)])
                        {
                            if (visited[n]) continue;
                            visited[n] = true;
                            if (RunsEdge(faces[n], a, b))
                                Flip(faces[n]);
                            queue.Enqueue(n);
                        }
                    }
                }

                // A closed shell wound inwards has a negative signed volume.
                double volume = 0;
                foreach (int f in shell)
                {
                    var p0 = vertices[faces[f].vertexIndex[0]].Position;
                    var p1 = vertices[faces[f].vertexIndex[1]].Position;
                    var p2 = vertices[faces[f].vertexIndex[2]].Position;
                    volume += (double)p0.X * ((double)p1.Y * p2.Z - (double)p1.Z * p2.Y)
                              - (double)p0.Y * ((double)p1.X * p2.Z - (double)p1.Z * p2.X)
                              + (double)p0.Z * ((double)p1.X * p2.Y - (double)p1.Y * p2.X);
                }
                if (volume < 0)
                {
                    foreach (int f in shell)
                        Flip(faces[f]);
                }
            }
        }

        private static void RemoveUnusedVertices(List<OptimizedPoint3> vertices, List<OptimizedFace> faces)
        {
            var newIndex = new int[vertices.Count];
            var kept = new List<OptimizedPoint3>(vertices.Count);
            for (int v = 0; v < vertices.Count; v++)
            {
                if (vertices[v].usedByFacesList.Count == 0)
                {
                    newIndex[v] = -1;
                    continue;
                }
                newIndex[v] = kept.Count;
                kept.Add(vertices[v]);
            }
            if (kept.Count == vertices.Count) return;

            foreach (var face in faces)
            {
                for (int i = 0; i < 3; i++)
                    face.vertexIndex[i] = newIndex[face.vertexIndex[i]];
            }
            vertices.Clear();
            vertices.AddRange(kept);
        }

        private static (int, int) EdgeKey(int a, int b) => a < b ? (a, b) : (b, a);

        private static bool RunsEdge(OptimizedFace face, int a, int b)
        {
            for (int i = 0; i < 3; i++)
            {
                if (face.vertexIndex[i] == a && face.vertexIndex[(i + 1) % 3] == b)
                    return true;
            }
            return false;
        }

        private static void Flip(OptimizedFace face)
        {
            (face.vertexIndex[1], face.vertexIndex[2]) = (face.vertexIndex[2], face.vertexIndex[1]);
        }
    }
}
