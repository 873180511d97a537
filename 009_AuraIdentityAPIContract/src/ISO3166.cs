/*
 * Holds a fixed table of country names paired with two-letter codes and resolves a Countries enum
 * value to its table entry. The lookup matches the enum member's identifier text against each
 * entry's Name, so a Name must be spelled exactly like the enum member it is meant to match. When
 * nothing matches, the lookup returns null rather than throwing.
 */
namespace Aura.Identity.API.Contract;

using System.Collections.Generic;

/// <summary>
/// Instances are only created by this class itself, in the static List below, so every ISO3166
/// object in use comes from that table.
/// </summary>
public class ISO3166
{
	/// <summary>
	/// Compact name with no spaces, compared case-sensitively against enum member names by
	/// FromCountry.
	/// </summary>
	public string Name { get; private set; }
	/// <summary>
	/// Two-letter code stored exactly as written in the table, for example "DE" for the "Germany"
	/// entry.
	/// </summary>
	public string TwoLetterCode { get; private set; }

	/// <summary>
	/// Private, so callers cannot build entries of their own and must take them from List or
	/// FromCountry.
	/// </summary>
	private ISO3166(string name, string twoLetterCode)
	{
		Name = name;
		TwoLetterCode = twoLetterCode;
	}

	/// <summary>
	/// Static table filled once when the class is first used. FromCountry scans it in order and
	/// returns the first matching Name, so a second entry with the same Name could never be
	/// returned.
	/// </summary>
	public static readonly List<ISO3166> List =
	[
		new("Afghanistan", "AF"),
		new("Albania", "AL"),
		new("Algeria", "DZ"),
		new("Andorra", "AD"),
		new("Angola", "AO"),
		new("AntiguaAndDeps", "AG"),
		new("Argentina", "AR"),
		new("Armenia", "AM"),
		new("Australia", "AU"),
		new("Austria", "AT"),
		new("Azerbaijan", "AZ"),
		new("Bahamas", "BS"),
		new("Bahrain", "BH"),
		new("Bangladesh", "BD"),
		new("Barbados", "BB"),
		new("Belarus", "BY"),
		new("Belgium", "BE"),
		new("Belize", "BZ"),
		new("Benin", "BJ"),
		new("Bhutan", "BT"),
		new("Bolivia", "BO"),
		new("BosniaHerzegovina", "BA"),
		new("Botswana", "BW"),
		new("Brazil", "BR"),
		new("Brunei", "BN"),
		new("Bulgaria", "BG"),
		new("Burkina", "BF"),
		new("Burundi", "BI"),
		new("Cambodia", "KH"),
		new("Cameroon", "CM"),
		new("Canada", "CA"),
		new("CapeVerde", "CV"),
		new("CentralfricanRep", "CF"),
		new("Chad", "TD"),
		new("Chile", "CL"),
		new("China", "CN"),
		new("Colombia", "CO"),
		new("Comoros", "KM"),
		new("DemocraticRepCostaRica", "CR"),
		new("Croatia", "HR"),
		new("Cuba", "CU"),
		new("Cyprus", "CY"),
		new("CzechRepublic", "CZ"),
		new("Denmark", "DK"),
		new("Dominica", "DM"),
		new("DominicanRepublic", "DO"),
		new("Ecuador", "EC"),
		new("Egypt", "EG"),
		new("ElSalvador", "SV"),
		new("EquatorialGuinea", "GQ"),
		new("Eritrea", "ER"),
		new("Estonia", "EE"),
		new("Ethiopia", "ET"),
		new("Fiji", "FJ"),
		new("Finland", "FI"),
		new("France", "FR"),
		new("Gabon", "GA"),
		new("Gambia", "GM"),
		new("Georgia", "GE"),
		new("Germany", "DE"),
		new("Ghana", "GH"),
		new("Greece", "GR"),
		new("Greenland", "GL"),
		new("Grenada", "GD"),
		new("Guadeloupe", "GP"),
		new("Guam", "GU"),
		new("Guatemala", "GT"),
		new("Guernsey", "GG"),
		new("Guinea", "GN"),
		new("Guyana", "GY"),
		new("Haiti", "HT"),
		new("Honduras", "HN"),
		new("Hungary", "HU"),
		new("Iceland", "IS"),
		new("India", "IN"),
		new("Indonesia", "ID"),
		new("Iran", "IR"),
		new("Iraq", "IQ"),
		new("Ireland", "IE"),
		new("Israel", "IL"),
		new("Italy", "IT"),
		new("Jamaica", "JM"),
		new("Japan", "JP"),
		new("Jersey", "JE"),
		new("Jordan", "JO"),
		new("Kazakhstan", "KZ"),
		new("Kenya", "KE"),
		new("Kiribati", "KI"),
		new("KoreaNorth", "KP"),
		new("KoreaSouth", "KR"),
		new("Kuwait", "KW"),
		new("Kyrgyzstan", "KG"),
		new("Laos", "LA"),
		new("Latvia", "LV"),
		new("Lebanon", "LB"),
		new("Lesotho", "LS"),
		new("Liberia", "LR"),
		new("Libya", "LY"),
		new("Liechtenstein", "LI"),
		new("Lithuania", "LT"),
		new("Luxembourg", "LU"),
		new("Madagascar", "MG"),
		new("Malawi", "MW"),
		new("Malaysia", "MY"),
		new("Maldives", "MV"),
		new("Mali", "ML"),
		new("Malta", "MT"),
		new("MarshallIslands", "MH"),
		new("Martinique", "MQ"),
		new("Mauritania", "MR"),
		new("Mauritius", "MU"),
		new("Mexico", "MX"),
		new("Micronesia", "FM"),
		new("Moldova", "MD"),
		new("Monaco", "MC"),
		new("Mongolia", "MN"),
		new("Montenegro", "ME"),
		new("Morocco", "MA"),
		new("Mozambique", "MZ"),
		new("Myanmar", "MM"),
		new("Namibia", "NA"),
		new("Nauru", "NR"),
		new("Nepal", "NP"),
		new("Netherlands", "NL"),
		new("NewZealand", "NZ"),
		new("Nicaragua", "NI"),
		new("Niger", "NE"),
		new("Nigeria", "NG"),
		new("Macedonia", "MK"),
		new("Norway", "NO"),
		new("Oman", "OM"),
		new("Pakistan", "PK"),
		new("Palau", "PW"),
		new("Panama", "PA"),
		new("PapuaNewGuinea", "PG"),
		new("Paraguay", "PY"),
		new("Peru", "PE"),
		new("Philippines", "PH"),
		new("Poland", "PL"),
		new("Portugal", "PT"),
		new("Qatar", "QA"),
		new("Congo", "CG"),
		new("Romania", "RO"),
		new("RussianFederation", "RU"),
		new("Rwanda", "RW"),
		new("StKittsNevis", "KN"),
		new("StLucia", "LC"),
		new("SaintVincenttheGrenadines", "VC"),
		new("Samoa", "WS"),
		new("SanMarino", "SM"),
		new("SaoTomePrincipe", "ST"),
		new("SaudiArabia", "SA"),
		new("Senegal", "SN"),
		new("Serbia", "RS"),
		new("Seychelles", "SC"),
		new("SierraLeone", "SL"),
		new("Singapore", "SG"),
		new("Slovakia", "SK"),
		new("Slovenia", "SI"),
		new("SolomonIslands", "SB"),
		new("Somalia", "SO"),
		new("SouthAfrica", "ZA"),
		new("SouthSudan", "SS"),
		new("Spain", "ES"),
		new("SriLanka", "LK"),
		new("Sudan", "SD"),
		new("Suriname", "SR"),
		new("Swaziland", "SZ"),
		new("Sweden", "SE"),
		new("Switzerland", "CH"),
		new("Syria", "SY"),
		new("Taiwan", "TW"),
		new("Tajikistan", "TJ"),
		new("Tanzania", "TZ"),
		new("Thailand", "TH"),
		new("Togo", "TG"),
		new("Tonga", "TO"),
		new("TrinidadTobago", "TT"),
		new("Tunisia", "TN"),
		new("Turkey", "TR"),
		new("Turkmenistan", "TM"),
		new("Tuvalu", "TV"),
		new("Uganda", "UG"),
		new("Ukraine", "UA"),
		new("UnitedArabEmirates", "AE"),
		new("UnitedKingdom", "GB"),
		new("UnitedStates", "US"),
		new("Uruguay", "UY"),
		new("Uzbekistan", "UZ"),
		new("Vanuatu", "VU"),
		new("VaticanCity", "VA"),
		new("Venezuela", "VE"),
		new("Vietnam", "VN"),
		new("Yemen", "YE"),
		new("Zambia", "ZM"),
		new("Guineabiassau", "GW"),
		new("Zimbabwe", "ZW"),
	];

	/// <summary>
	/// Maps an enum value to its table entry by name, not by numeric value. Returns null when the
	/// value has no enum name or when no entry's Name equals that name.
	/// </summary>
	public static ISO3166 FromCountry(Countries country)
	{
		// Gives the member's identifier text, for example "Germany". For a value that is not a
		// defined member it gives null, and that null then matches no entry.
		var name = System.Enum.GetName(country);
		// Spaces are removed from each Name before an ordinal, case-sensitive comparison, because
		// enum identifiers cannot contain spaces. With name "Germany" the scan stops at
		// ("Germany", "DE") and returns that entry. A name of "germany" would find nothing, and
		// Find would return null.
		return List.Find(a => a.Name.Replace(" ", "") == name);
	}
}
