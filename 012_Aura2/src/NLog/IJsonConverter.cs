/*
 * Contract for writing an object as JSON into a given StringBuilder, returning a bool.
 */
using System.Text;

namespace NLog
{
    public interface IJsonConverter
    {
        bool SerializeObject(object value, StringBuilder builder);
    }
}
