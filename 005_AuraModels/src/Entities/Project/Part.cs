/*
 * Stores a part's id, name, model type, toolpath, three enable flags and marker data. Model and
 * Mesh are kept out of JSON. Create assigns a new id and enables the part with layups and masks
 * off, then attaches the model text.
 */
using System;
using Aura2.Aura.Models.Enums;
using g3;
using Aura.Models.DTO.Project;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;

namespace Aura.Models.Entities.Project
{
    /// <summary>
    /// Build Item
    /// </summary>
    public class Part
    {
        private const bool IS_ENABLED_DEFAULT = true;
        private const bool IS_LAYUPS_ENABLED_DEFAULT = false;

        private const bool IS_MASKS_ENABLED_DEFAULT = false;
        public Guid Id { get; }
        public string Name { get; }


        /// <summary>
        /// Writes and reads Type as the enum member's name rather than its number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public ModelType Type { get; }

        [JsonIgnore]
        public string Model { get; set; }


        [NotMapped]
        [JsonIgnore]
        public IMesh ? Mesh { get; set; }

        /// <summary>
        /// NotMapped without JsonIgnore, so the toolpath is serialized to JSON but not mapped to
        /// storage. Only the JSON constructor sets it.
        /// </summary>
        [NotMapped]
        public Toolpath Toolpath { get; }


        public bool IsEnabled { get; }
        public bool IsLayupsEnabled { get; }
        public bool IsMasksEnabled { get; }

        /// <summary>
        /// Starts as an empty list, so it is non-null unless a caller assigns null. The setter lets
        /// the serializer replace it.
        /// </summary>
        [NotMapped]
        public List<PartMarkerDataDTO> MarkerDatas { get; set; } = new List<PartMarkerDataDTO>();

        /// <summary>
        /// Leaves Toolpath null, Model unset and Mesh null.
        /// </summary>
        public Part(Guid id, string name, ModelType type, bool isEnabled, bool isLayupsEnabled, bool isMasksEnabled)
        {
            Id = id;
            Name = name;
            Type = type;
            IsEnabled = isEnabled;
            IsLayupsEnabled = isLayupsEnabled;
            this.IsMasksEnabled = isMasksEnabled;
        }

        [JsonConstructor]
        public Part(Guid id, string name, ModelType type,
        Toolpath toolpath, bool isEnabled, bool isLayupsEnabled, bool isMasksEnabled)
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
        public static Part Create(string modelName, ModelType modelType, string model, Toolpath toolpath)
        {
            // The flags given are enabled true, layups false and masks false, in that constructor
            // order.
            return new(Guid.NewGuid(), modelName, modelType,
                toolpath, true, false, false)
            { Model = model };
        }
    }
}
