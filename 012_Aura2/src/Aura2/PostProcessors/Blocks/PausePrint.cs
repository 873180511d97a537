namespace Aura2.PostProcessors.Blocks
{
    /// <summary>
    /// Represents a pause block in the print process.
    /// This block triggers the insertion of a pause command into the gcode,
    /// allowing the printer to momentarily stop during the print job.
    /// Typically used for actions such as filament change or maintenance.
    /// </summary>
    public sealed class PausePrint : PPBlock
    {
        // Private field to store the G-code command.
        private readonly string _Gcode;

        /// <summary>
        /// Gets the G-code command that should be inserted when the pause block is applied.
        /// </summary>
        public string GCode => _Gcode;

        /// <summary>
        /// The code writer's name for <see cref="GCode"/>.
        /// </summary>
        public string CustomCode => _Gcode;

        /// <summary>
        /// Initializes a new instance of the PausePrint class.
        /// </summary>
        /// <param name="gCode">The gcode command to be executed during the pause.</param>
        public PausePrint(string gCode)
        {
            // The command is stored as given, with no check for null or empty text.
            _Gcode = gCode;
        }
    }
}
