/*
 * Describes one requested print pause: where it happens (PrintZUM), why, its message and its
 * G-code.
 */
namespace Aura2.LayersStruct
{
	public sealed class PrintPauseRequest
	{
		public long PrintZUM { get; set; }
		public PrintPauseReason Reason { get; set; } = (PrintPauseReason)ConstantProvider.GetConstant(0);
		public string Message { get; set; }
		public string GCode { get; set; }
	}
}
