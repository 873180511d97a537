/*
 * Pairs an integer mode with a name; System.Text.Json fills both read-only properties through the
 * constructor.
 */
using System.Text.Json.Serialization;

namespace Aura.Models.Entities.Project
{
    public class OperateMode
    {
        public int Mode { get; }

        public string Name { get; }

        [JsonConstructor]
        public OperateMode(int mode, string Name)
        {
            this.Mode = mode;
            this.Name = Name;
        }
    }
}
