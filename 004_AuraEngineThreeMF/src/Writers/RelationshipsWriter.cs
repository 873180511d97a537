using System.Text;
using System.Xml;

namespace Aura.Engine.ThreeMF.Writers;

/// <summary>
/// Writes the package's _rels/.rels: the start part 3D/3dmodel.model, and the thumbnail when one
/// is written.
/// </summary>
public class RelationshipsWriter
{
    private const string Ns = "http://schemas.openxmlformats.org/package/2006/relationships";

    private readonly bool _includeThumbnail;

    public RelationshipsWriter(bool includeThumbnail)
    {
        _includeThumbnail = includeThumbnail;
    }

    public void Generate(Stream stream)
    {
        using var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true });
        writer.WriteStartDocument();
        writer.WriteStartElement("Relationships", Ns);
        WriteRelationship(writer, "rel0", "/3D/3dmodel.model",
            "http://schemas.microsoft.com/3dmanufacturing/2013/01/3dmodel");
        if (_includeThumbnail)
            WriteRelationship(writer, "rel1", "/Thumbnails/thumbnail.png",
                "http://schemas.openxmlformats.org/package/2006/relationships/metadata/thumbnail");
        writer.WriteEndElement();
        writer.WriteEndDocument();
    }

    private static void WriteRelationship(XmlWriter writer, string id, string target, string type)
    {
        writer.WriteStartElement("Relationship", Ns);
        writer.WriteAttributeString("Target", target);
        writer.WriteAttributeString("Id", id);
        writer.WriteAttributeString("Type", type);
        writer.WriteEndElement();
    }
}
