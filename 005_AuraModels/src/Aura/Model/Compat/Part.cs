/*
 * Turns a part DTO into the slicing engine's part. The encoded model string is decoded into a
 * mesh, and its triangles are copied into engine triangles with vertices rounded to three decimals
 * and then sorted. The part's layup rules, masks and marker data are mapped alongside the mesh.
 * PartMapper runs these steps in a fixed order and checks the cancellation token between the
 * costly ones, while PartHelper does the mesh conversion for both the part and each mask. Part and
 * MaskPart here are plain holders for the same kind of data.
 */
using Aura.Models.DTO.Project;
using Aura2.Aura.Engine.Util.GeometryBasics;
using Aura2.Aura.Engine.Util.Services;
using Aura2.Aura.Models.Entities;
using Aura2.Slicer;
using Aura2.Aura.Models.Enums;
using Aura2.SettingsDB.Enums;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SlicingEngine;
using g3;
using MaskPart = Aura.Model.Compat.MaskPart;
using System.Text.Json;
using Triangle = Aura2.Slicer.Triangle;

namespace Aura.Model.Compat;

public class Part
{
    public string PartName { get; set; }
    public Mesh Mesh { get; set; }
    public List<LayupRule> LayupRules { get; set; }
    public List<MaskPart> MaskData { get; set; }
    public bool EnableLayupData { get; set; }
    public bool EnableMaskData { get; set; }
}

public class MaskPart
{
    public Mesh Mesh { get; set; }
    public int Priority { get; set; }
    public MaskRule MaskRule { get; set; }
}

public static class PartHelper
{
    public static Mesh CreateMesh(IDeformableMesh rawMesh)
    {
        List<Triangle> triangles = new();
        for (int i = 0; i < rawMesh.MaxTriangleID; i++)
        {
            // Triangle IDs can have gaps, so every ID below MaxTriangleID is tested and unused
            // ones are skipped.
            if (!rawMesh.IsTriangle(i))
                continue;

            List<Point3D> triVertices = new();
            Index3i meshTriangle = rawMesh.GetTriangle(i);

            for (int j = 0; j < 3; j++)
            {
                int vertIndex = meshTriangle[j];
                // Coordinates are rounded to three decimals, so 1.23456 becomes 1.235; the
                // triangle keeps these rounded positions together with the source vertex indices.
                Point3D roundedVertex = new Point3D(
                    Math.Round(rawMesh.GetVertex(vertIndex).x, 3),
                    Math.Round(rawMesh.GetVertex(vertIndex).y, 3),
                    Math.Round(rawMesh.GetVertex(vertIndex).z, 3)
                );
                triVertices.Add(roundedVertex);
            }

            Triangle newTri = new Triangle();
            newTri.SetVertices(triVertices, meshTriangle.array);
            triangles.Add(newTri);
        }

        // create mesh data
        Mesh mesh = new Mesh()
        {
            Triangles = triangles
        };

        //triangles sorting
        mesh.Triangles.Sort((a, b) => Triangle.LexicographicCompare(a, b));

        //bound calc
        var box = MeshMeasurements.Bounds(rawMesh, null);
        // Bounds are measured on the raw mesh, not on the rounded triangles, so they can differ
        // from the stored vertices by up to the rounding.
        mesh.BoxMin = new Point3D(box.Min.x, box.Min.y, box.Min.z);
        mesh.BoxMax = new Point3D(box.Max.x, box.Max.y, box.Max.z);

        return mesh;
    }
}

public class PartMapper : Aura2.SlicingEngine.Part
{
    public PartMapper(ProfileSettings profileSettings,  PartDTO dto)
        : this(profileSettings, dto, CancellationToken.None)
    {
    }

    /// <summary>
    /// Steps run in this order: mesh, layup rules, masks, markers, then the enable flags.
    /// meshDecoded fires once after the part mesh and once per mask, so a part with three masks
    /// calls it four times.
    /// </summary>
    public PartMapper(ProfileSettings profileSettings, PartDTO dto, CancellationToken cancellationToken, Action? meshDecoded = null)
    {
        cancellationToken.ThrowIfCancellationRequested();

        PartName = dto.Name;

        // Only the first mesh returned by the decoder is used.
        Mesh = PartHelper.CreateMesh(MeshService.ConvertStringToMesh(dto.Model, cancellationToken)[0]);

        if (meshDecoded is not null)
        {
            meshDecoded();
        }

        cancellationToken.ThrowIfCancellationRequested();

        // LayupRules and MaskParts are enumerated without a null check, so the DTO must supply
        // both lists, even if they are empty.
        LayupRules = dto.LayupRules
            .Select(a => new LayupRuleMapper(profileSettings, a))
            .Select(a => (LayupRule)a)
            .ToList();

        List<Aura2.SlicingEngine.MaskPart> masksData = new List<Aura2.SlicingEngine.MaskPart>();

        foreach (var item in dto.MaskParts)
        {
            cancellationToken.ThrowIfCancellationRequested();
            MaskPart mapped = Map(profileSettings, item, cancellationToken);
            // The compat MaskPart returned by Map is copied field by field into the engine's own
            // MaskPart type.
            masksData.Add(new Aura2.SlicingEngine.MaskPart()
            {
                Mesh = mapped.Mesh,
                Priority = mapped.Priority,
                MaskRule = mapped.MaskRule
            });

            if (meshDecoded is not null)
            {
                meshDecoded();
            }
        }

        MaskData = masksData;
        List<MarkerPartData> markerDatas = new List<MarkerPartData>();
        // Null marker lists and null position lists are treated as empty, so a DTO without markers
        // yields an empty MarkerPartDatas.
        markerDatas.AddRange((dto.MarkerDatas ?? new List<PartMarkerDataDTO>()).Select(a => new MarkerPartData()
        {
            Type = a.MarkerType,
            Positions = new List<Position>(
                (a.Positions ?? new List<PartMarkerPositionDTO>())
                .Select(MapMarkerPosition)
            )
        }).ToList());
        MarkerPartDatas = markerDatas;

        EnableLayupData = dto.IsLayupsEnabled;
        EnableMaskData = dto.IsMasksEnabled;
    }

    private static readonly JsonSerializerOptions MarkerPositionJsonOptions = new JsonSerializerOptions
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        PropertyNameCaseInsensitive = true
    };

    /// <summary>
    /// Converts by a JSON round trip: the DTO is serialized and read back as a Position, so fields
    /// carry over wherever property names match, ignoring case.
    /// </summary>
    private static Position MapMarkerPosition(PartMarkerPositionDTO dto)
    {
        return JsonSerializer.Deserialize<Position>(
            JsonSerializer.Serialize(dto, MarkerPositionJsonOptions),
            MarkerPositionJsonOptions)!;
    }

    public static MaskPart Map(ProfileSettings profileSettings, MaskPartDTO dto)
    {
        return Map(profileSettings, dto, CancellationToken.None);
    }

    public static MaskPart Map(ProfileSettings profileSettings, MaskPartDTO dto, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        return new MaskPart()
        {
            Mesh = PartHelper.CreateMesh(MeshService.ConvertStringToMesh(dto.Model, cancellationToken)[0]),
            Priority = dto.Priority,
            MaskRule = new MaskRuleMapper(profileSettings, dto)
        };
    }
}
