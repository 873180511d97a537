using System;

namespace Aura2.Aura.Engine.Util.Services
{
    /// <summary>
    /// Works out the stage code that a progress message names.
    /// </summary>
    public static class GenerationProgressComposer
    {
        /// <summary>
        /// The message names the stage (for example "SlicingModels"); any other text, or none,
        /// reads as <see cref="GenerationStageCode.Unknown"/>.
        /// </summary>
        public static GenerationStageCode ParseStage(string message)
        {
            if (string.IsNullOrWhiteSpace(message))
                return GenerationStageCode.Unknown;
            var name = message.Trim();
            foreach (var code in Enum.GetValues<GenerationStageCode>())
            {
                if (string.Equals(code.ToString(), name, StringComparison.OrdinalIgnoreCase))
                    return code;
            }
            return GenerationStageCode.Unknown;
        }
    }
}
