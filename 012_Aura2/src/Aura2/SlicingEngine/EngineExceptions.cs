using System;

namespace Aura2.SlicingEngine
{
    /// <summary>
    /// The session's settings for a profile section are missing, so nothing can be generated.
    /// </summary>
    public class InvalidProfileLoadedException : Exception
    {
        public string Section { get; }

        public string KeyPrefix { get; }

        public InvalidProfileLoadedException(string section, string keyPrefix, Exception? innerException)
            : base($"No valid '{section}' profile is loaded (settings '{keyPrefix}*').", innerException)
        {
            Section = section;
            KeyPrefix = keyPrefix;
        }
    }

    /// <summary>
    /// A model holds a section the engine does not slice.
    /// </summary>
    public class NotSupportedModelSectionException : NotSupportedException
    {
        public int Code { get; }

        public NotSupportedModelSectionException(string section, int code)
            : base($"Model section not supported: {section} (code {code}).")
        {
            Code = code;
        }
    }
}
