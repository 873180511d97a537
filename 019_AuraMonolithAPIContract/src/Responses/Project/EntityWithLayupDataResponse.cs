/*
 * Immutable record of one entity with a GUID, model name, model string and enabled flag.
 */
using System;

namespace Aura.Monolith.API.Contract.Responses.Project
{
    public record EntityWithLayupDataResponse
    {
        public Guid GUID { get; init; }
        public string ModelName { get; init; }
        public string Model { get; init; }
        public bool IsEnabled { get; init; }

        /// <summary>
        /// Record equality compares all four properties, so two responses with equal values count
        /// as equal.
        /// </summary>
        public EntityWithLayupDataResponse(Guid guid, string modelName, string model, bool isEnabled)
        {
            GUID = guid;
            ModelName = modelName;
            Model = model;
            IsEnabled = isEnabled;
        }
    }
}
