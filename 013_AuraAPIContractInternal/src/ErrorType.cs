namespace Aura.API.Contract.Internal
{
   /// <summary>
   /// Severity levels, ordered from least to most severe.
   /// </summary>
   public enum ErrorType
   {
      Info,
      Warning,
      Error,
      /// <summary>
      /// An error reported by the printer.
      /// </summary>
      Printer = Error
   }
}
