/*
 * Describes the JSON document a print preview is built from: a format version, a starting
 * position, per-entity-type extruder and size data, per-layer times and a total time. Each class
 * opts in to serialization, so Newtonsoft.Json writes and reads only members marked with
 * JsonProperty, under the exact key names given there.
 */
using Aura2.SettingsDB;
using Aura2.SettingsDB.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Aura2.SlicingEngine
{
    [JsonObject(MemberSerialization.OptIn)]
    internal sealed class PreviewContextDTO
    {
        /// <summary>
        /// Has only a getter returning 1, so every serialized context carries version 1 and a
        /// version in incoming JSON is not stored.
        /// </summary>
        [JsonProperty("version")]
        public int Version
        {
            get
            {
                return 1;
            }
        }

        [JsonProperty("initialPosition")]
        public PreviewPositionDTO InitialPosition
        {
            get;
            set;
        }

        /// <summary>
        /// Keyed by EntityType, so there is at most one entry per entity type.
        /// </summary>
        [JsonProperty("entityPrintData")]
        public Dictionary<EntityType, PreviewEntityDTO> EntityPrintData
        {
            get;
            set;
        }

        /// <summary>
        /// Null is written out as an explicit null rather than dropped, even when serializer
        /// settings ignore nulls, so the key is still present.
        /// </summary>
        [JsonProperty("layerTimes", NullValueHandling = NullValueHandling.Include)]
        public double[][] LayerTimes
        {
            get;
            set;
        }

        /// <summary>
        /// Like LayerTimes, a missing time is sent as null instead of the key being left out.
        /// </summary>
        [JsonProperty("time", NullValueHandling = NullValueHandling.Include)]
        public double? Time
        {
            get;
            set;
        }
    }


    [JsonObject(MemberSerialization.OptIn)]
    internal sealed class PreviewPositionDTO
    {
        [JsonProperty("x")]
        public double X
        {
            get;
            set;
        }

        [JsonProperty("y")]
        public double Y
        {
            get;
            set;
        }

        [JsonProperty("z")]
        public double Z
        {
            get;
            set;
        }
    }


    [JsonObject(MemberSerialization.OptIn)]
    internal sealed class PreviewEntityDTO
    {
        /// <summary>
        /// These keys are PascalCase, unlike the camelCase keys of PreviewContextDTO and
        /// PreviewPositionDTO.
        /// </summary>
        [JsonProperty("ExtruderData")]
        public PreviewExtruderDTO ExtruderData
        {
            get;
            set;
        }

        [JsonProperty("EntitySize")]
        public PreviewEntitySizeDTO EntitySize
        {
            get;
            set;
        }
    }


    [JsonObject(MemberSerialization.OptIn)]
    internal sealed class PreviewExtruderDTO
    {
        [JsonProperty("Index")]
        public int Index
        {
            get;
            set;
        }

        [JsonProperty("Name")]
        public string Name
        {
            get;
            set;
        }
    }


    [JsonObject(MemberSerialization.OptIn)]
    internal sealed class PreviewEntitySizeDTO
    {
        [JsonProperty("FirstLayerHeight")]
        public double FirstLayerHeight
        {
            get;
            set;
        }

        [JsonProperty("FirstLayerWidth")]
        public double FirstLayerWidth
        {
            get;
            set;
        }

        [JsonProperty("Height")]
        public double Height
        {
            get;
            set;
        }

        [JsonProperty("Width")]
        public double Width
        {
            get;
            set;
        }
    }
}
