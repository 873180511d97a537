using Aura.Engine.ThreeMF.Models;
using SkiaSharp;

namespace Aura.Engine.ThreeMF;

/// <summary>
/// Renders a PNG thumbnail of a 3MF model with SkiaSharp: each build item's mesh, placed by its
/// transform, seen from the options' azimuth and elevation (Z up), fitted to the image with the
/// padding ratio, triangles painted far to near with a simple diffuse and specular shading.
/// </summary>
public class ThumbnailGenerator
{
    private readonly ThumbnailOptions _options;

    public ThumbnailGenerator(ThumbnailOptions? options = null)
    {
        _options = options ?? new ThumbnailOptions();
    }

    public byte[] GenerateThumbnail(ThreeMFModel model)
    {
        var az = _options.AzimuthDegrees * Math.PI / 180;
        var el = _options.ElevationDegrees * Math.PI / 180;
        // Direction from the model towards the camera, and the screen axes.
        var view = (X: Math.Cos(el) * Math.Cos(az), Y: Math.Cos(el) * Math.Sin(az), Z: Math.Sin(el));
        var right = (X: -Math.Sin(az), Y: Math.Cos(az), Z: 0.0);
        var up = Cross(view, right);

        var faces = new List<(SKPoint A, SKPoint B, SKPoint C, double Depth, double Facing, SKColor Color)>();
        var objects = model.Objects.ToDictionary(o => o.Id);
        foreach (var item in model.BuildItems)
        {
            if (!objects.TryGetValue(item.ObjectId, out var obj)) continue;
            var color = _options.ModelColor;
            if (_options.UseObjectMaterialColor && obj.MaterialId != null)
            {
                var material = model.Materials.FirstOrDefault(m => m.Id == obj.MaterialId);
                if (material != null)
                    color = new SKColor((byte)(material.Color.R * 255), (byte)(material.Color.G * 255), (byte)(material.Color.B * 255));
            }

            var m = item.Transform;
            var points = obj.Mesh.Vertices.Select(v => (
                X: v.X * m[0] + v.Y * m[3] + v.Z * m[6] + m[9],
                Y: v.X * m[1] + v.Y * m[4] + v.Z * m[7] + m[10],
                Z: v.X * m[2] + v.Y * m[5] + v.Z * m[8] + m[11])).ToList();
            foreach (var t in obj.Mesh.Triangles)
            {
                if (t.V1 < 0 || t.V2 < 0 || t.V3 < 0 || t.V1 >= points.Count || t.V2 >= points.Count || t.V3 >= points.Count) continue;
                var (p1, p2, p3) = (points[t.V1], points[t.V2], points[t.V3]);
                var n = Normalize(Cross((p2.X - p1.X, p2.Y - p1.Y, p2.Z - p1.Z), (p3.X - p1.X, p3.Y - p1.Y, p3.Z - p1.Z)));
                var facing = Dot(n, view);
                if (_options.BackfaceCulling && facing < 0) continue;
                faces.Add((Project(p1, right, up), Project(p2, right, up), Project(p3, right, up),
                    (Dot(p1, view) + Dot(p2, view) + Dot(p3, view)) / 3, Math.Abs(facing), color));
            }
        }

        var info = new SKImageInfo(_options.Width, _options.Height);
        using var surface = SKSurface.Create(info);
        var canvas = surface.Canvas;
        canvas.Clear(_options.BackgroundColor);

        if (faces.Count > 0)
        {
            var minX = faces.Min(f => Math.Min(f.A.X, Math.Min(f.B.X, f.C.X)));
            var maxX = faces.Max(f => Math.Max(f.A.X, Math.Max(f.B.X, f.C.X)));
            var minY = faces.Min(f => Math.Min(f.A.Y, Math.Min(f.B.Y, f.C.Y)));
            var maxY = faces.Max(f => Math.Max(f.A.Y, Math.Max(f.B.Y, f.C.Y)));
            var usable = 1 - 2 * Math.Clamp(_options.PaddingRatio, 0, 0.49f);
            var scale = Math.Min(_options.Width * usable / Math.Max(maxX - minX, 1e-6f), _options.Height * usable / Math.Max(maxY - minY, 1e-6f));
            var cx = (minX + maxX) / 2;
            var cy = (minY + maxY) / 2;
            SKPoint ToScreen(SKPoint p) => new(
                (float)(_options.Width / 2.0 + (p.X - cx) * scale),
                (float)(_options.Height / 2.0 - (p.Y - cy) * scale));

            using var fill = new SKPaint { Style = SKPaintStyle.Fill, IsAntialias = true };
            using var edge = new SKPaint
            {
                Style = SKPaintStyle.Stroke, IsAntialias = true,
                Color = _options.EdgeColor, StrokeWidth = _options.EdgeStrokeWidth
            };
            foreach (var f in faces.OrderBy(f => f.Depth))
            {
                using var path = new SKPath();
                path.MoveTo(ToScreen(f.A));
                path.LineTo(ToScreen(f.B));
                path.LineTo(ToScreen(f.C));
                path.Close();
                if (!_options.Wireframe)
                {
                    fill.Color = Shade(f.Color, f.Facing);
                    canvas.DrawPath(path, fill);
                }
                if (_options.Wireframe || _options.DrawTriangleEdges)
                    canvas.DrawPath(path, edge);
            }
        }

        using var image = surface.Snapshot();
        using var data = image.Encode(SKEncodedImageFormat.Png, 100);
        return data.ToArray();
    }

    /// <summary>
    /// Diffuse light from the camera, dimmed by roughness and metalness, plus a specular and a
    /// clearcoat highlight whose width follows their roughness; ShadingStrength scales how far
    /// the result departs from the flat colour.
    /// </summary>
    private SKColor Shade(SKColor color, double facing)
    {
        var diffuse = 0.35 + 0.65 * facing * (1 - 0.5 * _options.Metalness);
        var specular = Math.Pow(facing, 2 + 60 * (1 - _options.Roughness)) * (0.1 + 0.5 * _options.Metalness)
                       + _options.Clearcoat * Math.Pow(facing, 2 + 60 * (1 - _options.ClearcoatRoughness)) * 0.25;
        var light = 1 + (diffuse + specular - 1) * _options.ShadingStrength;
        byte Channel(byte c) => (byte)Math.Clamp(c * light + 255 * specular * _options.ShadingStrength * 0.5, 0, 255);
        return new SKColor(Channel(color.Red), Channel(color.Green), Channel(color.Blue));
    }

    private static SKPoint Project((double X, double Y, double Z) p, (double X, double Y, double Z) right, (double X, double Y, double Z) up) =>
        new((float)Dot(p, right), (float)Dot(p, up));

    private static double Dot((double X, double Y, double Z) a, (double X, double Y, double Z) b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

    private static (double X, double Y, double Z) Cross((double X, double Y, double Z) a, (double X, double Y, double Z) b) =>
        (a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

    private static (double X, double Y, double Z) Normalize((double X, double Y, double Z) v)
    {
        var length = Math.Sqrt(Dot(v, v));
        return length > 0 ? (v.X / length, v.Y / length, v.Z / length) : v;
    }
}
