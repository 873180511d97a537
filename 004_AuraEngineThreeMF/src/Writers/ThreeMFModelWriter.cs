using System.Globalization;
using System.Text;
using System.Xml;
using Aura.Engine.ThreeMF.Models;

namespace Aura.Engine.ThreeMF.Writers;

/// <summary>
/// Writes 3D/3dmodel.model in the 3MF core namespace that ThreeMFImporter reads: unit, language,
/// metadata, the materials as one basematerials group, each object's mesh (with its partid), and
/// the build items with their transforms.
/// </summary>
public class ThreeMFModelWriter
{
    private const string Ns = "http://schemas.microsoft.com/3dmanufacturing/core/2015/02";

    private readonly ThreeMFModel _model;

    public ThreeMFModelWriter(ThreeMFModel model)
    {
        _model = model;
    }

    public void Generate(Stream stream)
    {
        var format = "0." + new string('#', Math.Max(_model.VertexPrecision, 0));
        using var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true });
        writer.WriteStartDocument();
        writer.WriteStartElement("model", Ns);
        writer.WriteAttributeString("unit", _model.Unit);
        writer.WriteAttributeString("xml", "lang", null, _model.Language);

        foreach (var (name, value) in _model.Metadata)
        {
            writer.WriteStartElement("metadata", Ns);
            writer.WriteAttributeString("name", name);
            writer.WriteString(value);
            writer.WriteEndElement();
        }

        writer.WriteStartElement("resources", Ns);

        // The materials group takes the id after the highest object id, so it never clashes.
        var materialsId = _model.Objects.Count == 0 ? 1 : _model.Objects.Max(o => o.Id) + 1;
        if (_model.Materials.Count > 0)
        {
            writer.WriteStartElement("basematerials", Ns);
            writer.WriteAttributeString("id", materialsId.ToString(CultureInfo.InvariantCulture));
            foreach (var material in _model.Materials)
            {
                writer.WriteStartElement("base", Ns);
                writer.WriteAttributeString("name", material.Name);
                writer.WriteAttributeString("displaycolor", material.Color.ToHexString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        foreach (var obj in _model.Objects)
        {
            writer.WriteStartElement("object", Ns);
            writer.WriteAttributeString("id", obj.Id.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("type", obj.Type);
            if (obj.Name != null)
                writer.WriteAttributeString("name", obj.Name);
            if (obj.PartId != null)
                writer.WriteAttributeString("partid", obj.PartId);
            var materialIndex = obj.MaterialId == null ? -1 : _model.Materials.FindIndex(m => m.Id == obj.MaterialId);
            if (materialIndex >= 0)
            {
                writer.WriteAttributeString("pid", materialsId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("pindex", materialIndex.ToString(CultureInfo.InvariantCulture));
            }

            writer.WriteStartElement("mesh", Ns);
            writer.WriteStartElement("vertices", Ns);
            foreach (var v in obj.Mesh.Vertices)
            {
                writer.WriteStartElement("vertex", Ns);
                writer.WriteAttributeString("x", v.X.ToString(format, CultureInfo.InvariantCulture));
                writer.WriteAttributeString("y", v.Y.ToString(format, CultureInfo.InvariantCulture));
                writer.WriteAttributeString("z", v.Z.ToString(format, CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteStartElement("triangles", Ns);
            foreach (var t in obj.Mesh.Triangles)
            {
                writer.WriteStartElement("triangle", Ns);
                writer.WriteAttributeString("v1", t.V1.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("v2", t.V2.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("v3", t.V3.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteStartElement("build", Ns);
        foreach (var item in _model.BuildItems)
        {
            writer.WriteStartElement("item", Ns);
            writer.WriteAttributeString("objectid", item.ObjectId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("transform", item.GetTransformString());
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteEndElement();
        writer.WriteEndDocument();
    }
}
