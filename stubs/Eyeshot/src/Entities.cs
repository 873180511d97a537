// Stand-in for devDept Eyeshot's entities (devDept.Eyeshot.Entities): Entity, Mesh with its fast
// mesh arrays, Brep and BlockReference, with only the members Eyeshot.Utils calls.
using System.Drawing;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities;

public enum colorMethodType
{
    byLayer
}

public abstract class Entity
{
    public Color Color { get; set; } = Color.White;

    public virtual bool IsValid() => true;

    public virtual object Clone() => MemberwiseClone();

    public virtual void Translate(double dx, double dy, double dz)
    {
    }
}

public class BlockReference : Entity
{
    public BlockReference(string blockName, Point3D insertionPoint)
    {
        BlockName = blockName;
        InsertionPoint = insertionPoint;
    }

    public string BlockName { get; }
    public Point3D InsertionPoint { get; }
}

/// <summary>
/// Triangle mesh: vertices and three vertex indices per triangle.
/// </summary>
public class Mesh : Entity
{
    public enum natureType
    {
        RoughSmooth
    }

    public Mesh(Point3D[] vertices, int[] triangles)
    {
        Vertices = vertices;
        Triangles = triangles;
    }

    public Point3D[] Vertices { get; private set; }
    public int[] Triangles { get; }
    public PointF[] TextureCoords { get; set; }
    public colorMethodType ColorMethod { get; set; }

    public override object Clone()
    {
        var clone = (Mesh)MemberwiseClone();
        clone.Vertices = Vertices.Select(v => new Point3D(v.X, v.Y, v.Z)).ToArray();
        return clone;
    }

    public override void Translate(double dx, double dy, double dz)
    {
        foreach (var vertex in Vertices)
        {
            vertex.X += dx;
            vertex.Y += dy;
            vertex.Z += dz;
        }
    }

    /// <summary>
    /// The mesh keeps its triangles as read, so there is nothing to tessellate again.
    /// </summary>
    public void Regen(double chordalError)
    {
    }

    /// <summary>
    /// Flat arrays for rendering: xyz per vertex, one normal per vertex (the average of the
    /// normals of the triangles around it) and three indices per triangle. Texture coordinates
    /// stay on the mesh.
    /// </summary>
    public FastMesh ConvertToFastMesh(bool withNormals, bool withTextureCoords)
    {
        var points = new float[Vertices.Length * 3];
        for (int i = 0; i < Vertices.Length; i++)
        {
            points[i * 3] = (float)Vertices[i].X;
            points[i * 3 + 1] = (float)Vertices[i].Y;
            points[i * 3 + 2] = (float)Vertices[i].Z;
        }

        float[] normals = null;
        if (withNormals)
        {
            var sums = new double[points.Length];
            for (int t = 0; t + 2 < Triangles.Length; t += 3)
            {
                Point3D a = Vertices[Triangles[t]], b = Vertices[Triangles[t + 1]], c = Vertices[Triangles[t + 2]];
                double ux = b.X - a.X, uy = b.Y - a.Y, uz = b.Z - a.Z;
                double vx = c.X - a.X, vy = c.Y - a.Y, vz = c.Z - a.Z;
                double nx = uy * vz - uz * vy, ny = uz * vx - ux * vz, nz = ux * vy - uy * vx;
                foreach (var index in new[] { Triangles[t], Triangles[t + 1], Triangles[t + 2] })
                {
                    sums[index * 3] += nx;
                    sums[index * 3 + 1] += ny;
                    sums[index * 3 + 2] += nz;
                }
            }

            normals = new float[points.Length];
            for (int i = 0; i < Vertices.Length; i++)
            {
                var length = Math.Sqrt(sums[i * 3] * sums[i * 3] + sums[i * 3 + 1] * sums[i * 3 + 1] + sums[i * 3 + 2] * sums[i * 3 + 2]);
                if (length > 0)
                {
                    normals[i * 3] = (float)(sums[i * 3] / length);
                    normals[i * 3 + 1] = (float)(sums[i * 3 + 1] / length);
                    normals[i * 3 + 2] = (float)(sums[i * 3 + 2] / length);
                }
            }
        }

        return new FastMesh
        {
            PointArray = points,
            NormalArray = normals,
            TriangleArray = (int[])Triangles.Clone(),
            Color = Color
        };
    }
}

public class FastMesh
{
    public float[] PointArray { get; init; }
    public float[] NormalArray { get; init; }
    public int[] TriangleArray { get; init; }
    public Color Color { get; init; }
}

/// <summary>
/// Boundary representation solid. Only STEP files hold them, and this stand-in reads no STEP.
/// </summary>
public class Brep : Entity
{
    public Mesh ConvertToMesh(double deviation, double angleTol, Mesh.natureType naturetype, bool tesselateFaceWithHoles)
    {
        throw new NotSupportedException("Tessellating solids is not supported by the stand-in for devDept Eyeshot.");
    }
}
