/*
 * Holds the scheme name that other code reads; empty unless set.
 */
namespace Aura.Util.Auth;


public class AuthentificationSchemes
{
    public string DefaultSchemeName { get; init; } = "";
}
