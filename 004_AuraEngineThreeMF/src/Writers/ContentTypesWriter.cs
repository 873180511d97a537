using System.Text;
using System.Xml;

namespace Aura.Engine.ThreeMF.Writers;

/// <summary>
/// Writes the package's [Content_Types].xml: the model and relationship types, and the png and
/// config types when the thumbnail and the Aura project sidecar are written.
/// </summary>
public class ContentTypesWriter
{
    private const string Ns = "http://schemas.openxmlformats.org/package/2006/content-types";

    private readonly bool _includeThumbnail;
    private readonly bool _includeAuraConfig;

    public ContentTypesWriter(bool includeThumbnail, bool includeAuraConfig = false)
    {
        _includeThumbnail = includeThumbnail;
        _includeAuraConfig = includeAuraConfig;
    }

    public void Generate(Stream stream)
    {
        using var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true });
        writer.WriteStartDocument();
        writer.WriteStartElement("Types", Ns);
        WriteDefault(writer, "rels", "application/vnd.openxmlformats-package.relationships+xml");
        WriteDefault(writer, "model", "application/vnd.ms-package.3dmanufacturing-3dmodel+xml");
        if (_includeThumbnail)
            WriteDefault(writer, "png", "image/png");
        if (_includeAuraConfig)
        {
            WriteDefault(writer, "config", "text/plain");
            WriteDefault(writer, "json", "application/json");
        }
        writer.WriteEndElement();
        writer.WriteEndDocument();
    }

    private static void WriteDefault(XmlWriter writer, string extension, string contentType)
    {
        writer.WriteStartElement("Default", Ns);
        writer.WriteAttributeString("Extension", extension);
        writer.WriteAttributeString("ContentType", contentType);
        writer.WriteEndElement();
    }
}
