/*
 * Describes a loaded model part: its id, name, model type, optional toolpath and three enable
 * flags, all fixed after construction except the model text and the mesh. Create builds a new part
 * with a fresh Guid and the class defaults, then attaches the model.
 */
using Aura2.Aura.Models.Enums;
using g3;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics.CodeAnalysis;


namespace Aura2.Aura.Models.Entities.Project
{
    public class Part
    {
        /// <summary>
        /// Used only by Create: a new part starts disabled, with layups on and masks off.
        /// </summary>
        private const bool DefaultIsLayupsEnabled = true;
        private const bool DefaultIsMasksEnabled = false;
        private const bool DefaultIsEnabled = false;

        public Guid Id { get; }
        public string Name { get; }
        /// <summary>
        /// Written to JSON as the enum member name rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ModelType Type { get; }
        [JsonIgnore]
        public string? Model { get; set; }

        [NotMapped]
        [JsonIgnore]
        public IMesh? Mesh { get; set; }

        /// <summary>
        /// Not mapped to the database but still serialized, so it round-trips through JSON via the
        /// JSON constructor; the first constructor leaves it null.
        /// </summary>
        [NotMapped]
        public Toolpath? Toolpath { get; }

        public bool IsEnabled { get; }
        public bool IsLayupsEnabled { get; }
        public bool IsMasksEnabled { get; }

        public Part(Guid id, string name, ModelType type, bool isEnabled, bool isLayupsEnabled, bool isMasksEnabled)
        {
            Id = id;
            Name = name;
            Type = type;
            IsEnabled = isEnabled;
            IsLayupsEnabled = isLayupsEnabled;
            IsMasksEnabled = isMasksEnabled;
        }

        [JsonConstructor]
        public Part(Guid id, string name, ModelType type, Toolpath toolpath, bool isEnabled, bool isLayupsEnabled, bool isMasksEnabled)
        {
            Id = id;
            Name = name;
            Type = type;
            Toolpath = toolpath;
            IsEnabled = isEnabled;
            IsLayupsEnabled = isLayupsEnabled;
            IsMasksEnabled = isMasksEnabled;
        }



        [ExcludeFromCodeCoverage]
        public static Part Create(string modelName, ModelType modelType, string model, Toolpath? toolpath)
        {
            var part = new Part(
                id: Guid.NewGuid(),
                name: modelName,
                type: modelType,
                toolpath: toolpath,
                isEnabled: DefaultIsEnabled,
                isLayupsEnabled: DefaultIsLayupsEnabled,
                isMasksEnabled: DefaultIsMasksEnabled);

            // Set afterwards because neither constructor takes the model.
            part.Model = model;

            return part;
        }

        
    }
}
