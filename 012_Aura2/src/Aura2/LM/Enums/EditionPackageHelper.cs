namespace Aura2.LM.Enums
{
    public static class EditionPackageHelper
    {
        /// <summary>
        /// The package a copied setting starts with: none of the paid packages.
        /// </summary>
        public const EditionPackage EditionFree = EditionPackage.None;
    }
}
