/*
 * Turns each STL solid into deformable meshes, collected in a list that Meshes exposes. Vertices
 * are welded by exact position, then the edges of non-degenerate triangles are counted. If no edge
 * is used by more than two triangles, the base reader builds the solid with a fresh DMesh3Builder.
 * Otherwise the solid is rebuilt directly as a StlSimpleMesh from the welded vertices.
 */
using System.Collections.Generic;
using g3;

internal sealed class StlMeshLoader : STLReader
{
    internal List<IDeformableMesh> Meshes
    {
        get
        {
            return this.deformableMeshes;
        }
    }

    protected override void BuildMesh(STLReader.STLSolid solid, IMeshBuilder builder)
    {
        Dictionary<Vector3f, int> vertexIndices = new();
        // One slot per STL vertex; every three consecutive slots form a triangle.
        int[] triangleVertices = new int[solid.Vertices.Count];
        for (int i = 0; i < triangleVertices.Length; i++)
        {
            Vector3f vertex = solid.Vertices[i];
            if (!vertexIndices.TryGetValue(vertex, out int index))
            {
                // Indices are handed out in first-seen order (0, 1, 2, …), so they are dense and
                // the reverse lookup below can fill an array.
                index = vertexIndices.Count;
                vertexIndices.Add(vertex, index);
            }
            triangleVertices[i] = index;
        }

        Dictionary<(int, int), int> edgeCounts = new();
        bool nonManifold = false;
        for (int i = 0; i < triangleVertices.Length && !nonManifold; i += 3)
        {
            // Triangles that welding collapsed onto a repeated vertex are ignored.
            if (triangleVertices[i] == triangleVertices[i + 1]
                || triangleVertices[i] == triangleVertices[i + 2]
                || triangleVertices[i + 1] == triangleVertices[i + 2])
            {
                continue;
            }
            for (int k = 0; k < 3; k++)
            {
                int first = triangleVertices[i + k];
                int second = triangleVertices[i + (k + 1) % 3];
                (int, int) edge = first < second ? (first, second) : (second, first);
                edgeCounts.TryGetValue(edge, out int count);
                edgeCounts[edge] = count + 1;
                // A prior count of 2 means this is the third triangle on the edge, so the outer
                // loop stops after this triangle.
                nonManifold |= count >= 2;
            }
        }

        if (!nonManifold)
        {
            DMesh3Builder meshBuilder = new();
            base.BuildMesh(solid, meshBuilder);
            this.deformableMeshes.AddRange(meshBuilder.Meshes);
            return;
        }

        StlSimpleMesh mesh = new();
        Vector3f[] vertices = new Vector3f[vertexIndices.Count];
        foreach (KeyValuePair<Vector3f, int> pair in vertexIndices)
        {
            vertices[pair.Value] = pair.Key;
        }
        foreach (Vector3f vertex in vertices)
        {
            mesh.AppendVertex(vertex.x, vertex.y, vertex.z);
        }
        for (int i = 0; i < triangleVertices.Length; i += 3)
        {
            int a = triangleVertices[i];
            int b = triangleVertices[i + 1];
            int c = triangleVertices[i + 2];
            if (a == b || a == c || b == c)
            {
                continue;
            }
            mesh.AppendTriangle(a, b, c, -1);
        }
        this.deformableMeshes.Add(mesh);
    }

    private readonly List<IDeformableMesh> deformableMeshes = new();
}
