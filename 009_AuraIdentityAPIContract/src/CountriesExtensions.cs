/*
 * Classifies a Countries value by testing it against a fixed set of enum members. The test is
 * exposed as an extension method, so callers can write country.FromEurope().
 */
using System.Runtime.CompilerServices;

namespace Aura.Identity.API.Contract;

public static class CountriesExtensions
{
    /// <summary>
    /// Returns true only when the value equals one of the 27 members named below; the chain of
    /// equality tests stops at the first match. Any other value gives false, including a cast
    /// integer that matches no member. For example, Countries.Malta gives true. To add or remove a
    /// country, edit this chain, because no other list backs it.
    /// </summary>
    public static bool FromEurope(this Countries country)
            => (country == Countries.Germany || country ==
                    Countries.France || country ==
                    Countries.Italy || country ==
                    Countries.Spain || country ==
                    Countries.Poland || country ==
                    Countries.Romania || country ==
                    Countries.Netherlands || country ==
                    Countries.Belgium || country ==
                    Countries.CzechRepublic || country ==
                    Countries.Greece || country ==
                    Countries.Portugal || country ==
                    Countries.Sweden || country ==
                    Countries.Hungary || country ==
                    Countries.Austria || country ==
                    Countries.Bulgaria || country ==
                    Countries.Denmark || country ==
                    Countries.Finland || country ==
                    Countries.Slovakia || country ==
                    Countries.Ireland || country ==
                    Countries.Croatia || country ==
                    Countries.Lithuania || country ==
                    Countries.Slovenia || country ==
                    Countries.Latvia || country ==
                    Countries.Estonia || country ==
                    Countries.Cyprus || country ==
                    Countries.Luxembourg || country ==
                    Countries.Malta);
}
