namespace Aura.API.Contract.Internal
{
    public class Errors
    {
        private static global::System.Globalization.CultureInfo _resourceCulture = new global::System.Globalization.CultureInfo("en-US");

        public static global::System.Globalization.CultureInfo Culture
        {
            get => _resourceCulture;
            set => _resourceCulture = value;
        }

        public static string Cancelled => nameof(Cancelled);

        public static string OperationTerminated => nameof(OperationTerminated);

        public static string InternalServerError => nameof(InternalServerError);
    }
}
