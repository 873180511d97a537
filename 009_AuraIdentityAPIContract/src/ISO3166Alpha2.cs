/*
 * Holds a fixed lookup table of subdivision codes for US states and territories and for Canadian
 * provinces and territories, and answers two queries over it. ForCountry filters the table by a
 * country's two-letter code, and FromState maps a state enum value to its table entry by name.
 * Both queries scan the same static list linearly, and no shown code adds to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aura.Util;

namespace Aura.Identity.API.Contract;

public partial class ISO3166Alpha2
{
	/// <summary>
	/// Each entry stores the country code, an upper-case hyphenated name, and the full code in the
	/// form country-hyphen-subdivision. FromState depends on that full-code form.
	/// </summary>
	public static readonly List<ISO3166Alpha2> List = new()
	{
		new ISO3166Alpha2("US", "ALABAMA", "US-AL"),
		new ISO3166Alpha2("US", "ALASKA", "US-AK"),
		new ISO3166Alpha2("US", "ARIZONA", "US-AZ"),
		new ISO3166Alpha2("US", "ARKANSAS", "US-AR"),
		new ISO3166Alpha2("US", "CALIFORNIA", "US-CA"),
		new ISO3166Alpha2("US", "COLORADO", "US-CO"),
		new ISO3166Alpha2("US", "CONNECTICUT", "US-CT"),
		new ISO3166Alpha2("US", "DELAWARE", "US-DE"),
		new ISO3166Alpha2("US", "DISTRICT-OF-COLUMBIA", "US-DC"),
		new ISO3166Alpha2("US", "FLORIDA", "US-FL"),
		new ISO3166Alpha2("US", "GEORGIA", "US-GA"),
		new ISO3166Alpha2("US", "HAWAII", "US-HI"),
		new ISO3166Alpha2("US", "IDAHO", "US-ID"),
		new ISO3166Alpha2("US", "ILLINOIS", "US-IL"),
		new ISO3166Alpha2("US", "INDIANA", "US-IN"),
		new ISO3166Alpha2("US", "IOWA", "US-IA"),
		new ISO3166Alpha2("US", "KANSAS", "US-KS"),
		new ISO3166Alpha2("US", "KENTUCKY", "US-KY"),
		new ISO3166Alpha2("US", "LOUISIANA", "US-LA"),
		new ISO3166Alpha2("US", "MAINE", "US-ME"),
		new ISO3166Alpha2("US", "MARYLAND", "US-MD"),
		new ISO3166Alpha2("US", "MASSACHUSETTS", "US-MA"),
		new ISO3166Alpha2("US", "MICHIGAN", "US-MI"),
		new ISO3166Alpha2("US", "MINNESOTA", "US-MN"),
		new ISO3166Alpha2("US", "MISSISSIPPI", "US-MS"),
		new ISO3166Alpha2("US", "MISSOURI", "US-MO"),
		new ISO3166Alpha2("US", "MONTANA", "US-MT"),
		new ISO3166Alpha2("US", "NEBRASKA", "US-NE"),
		new ISO3166Alpha2("US", "NEVADA", "US-NV"),
		new ISO3166Alpha2("US", "NEW-HAMPSHIRE", "US-NH"),
		new ISO3166Alpha2("US", "NEW-JERSEY", "US-NJ"),
		new ISO3166Alpha2("US", "NEW-MEXICO", "US-NM"),
		new ISO3166Alpha2("US", "NEW-YORK", "US-NY"),
		new ISO3166Alpha2("US", "NORTH-CAROLINA", "US-NC"),
		new ISO3166Alpha2("US", "NORTH-DAKOTA", "US-ND"),
		new ISO3166Alpha2("US", "OHIO", "US-OH"),
		new ISO3166Alpha2("US", "OKLAHOMA", "US-OK"),
		new ISO3166Alpha2("US", "OREGON", "US-OR"),
		new ISO3166Alpha2("US", "PENNSYLVANIA", "US-PA"),
		new ISO3166Alpha2("US", "RHODE-ISLAND", "US-RI"),
		new ISO3166Alpha2("US", "SOUTH-CAROLINA", "US-SC"),
		new ISO3166Alpha2("US", "SOUTH-DAKOTA", "US-SD"),
		new ISO3166Alpha2("US", "TENNESSEE", "US-TN"),
		new ISO3166Alpha2("US", "TEXAS", "US-TX"),
		new ISO3166Alpha2("US", "UTAH", "US-UT"),
		new ISO3166Alpha2("US", "VERMONT", "US-VT"),
		new ISO3166Alpha2("US", "VIRGINIA", "US-VA"),
		new ISO3166Alpha2("US", "WASHINGTON", "US-WA"),
		new ISO3166Alpha2("US", "WEST-VIRGINIA", "US-WV"),
		new ISO3166Alpha2("US", "WISCONSIN", "US-WI"),
		new ISO3166Alpha2("US", "WYOMING", "US-WY"),
		new ISO3166Alpha2("US", "AMERICAN-SAMOA", "US-AS"),
		new ISO3166Alpha2("US", "GUAM", "US-GU"),
		new ISO3166Alpha2("US", "NORTHERN-MARIANA-ISLANDS", "US-MP"),
		new ISO3166Alpha2("US", "PUERTO-RICO", "US-PR"),
		new ISO3166Alpha2("US", "U-S-MINOR-OUTLYING-ISLANDS", "US-UM"),
		new ISO3166Alpha2("US", "U-S-VIRGIN-ISLANDS", "US-VI"),
		new ISO3166Alpha2("CA", "ALBERTA", "CA-AB"),
		new ISO3166Alpha2("CA", "BRITISH-COLUMBIA", "CA-BC"),
		new ISO3166Alpha2("CA", "MANITOBA", "CA-MB"),
		new ISO3166Alpha2("CA", "NEW-BRUNSWICK", "CA-NB"),
		new ISO3166Alpha2("CA", "NEWFOUNDLAND-AND-LABRADOR", "CA-NL"),
		new ISO3166Alpha2("CA", "NORTHWEST-TERRITORIES", "CA-NT"),
		new ISO3166Alpha2("CA", "NOVA-SCOTIA", "CA-NS"),
		new ISO3166Alpha2("CA", "NUNAVUT", "CA-NU"),
		new ISO3166Alpha2("CA", "ONTARIO", "CA-ON"),
		new ISO3166Alpha2("CA", "PRINCE-EDWARD-ISLAND", "CA-PE"),
		new ISO3166Alpha2("CA", "QUEBEC", "CA-QC"),
		new ISO3166Alpha2("CA", "SASKATCHEWAN", "CA-SK"),
		new ISO3166Alpha2("CA", "YUKON-TERRITORY", "CA-YT")
	};

	public string CountryCode { get; private set; }
	public string SubdivisionName { get; private set; }
	public string Code { get; private set; }
	/// <summary>
	/// Strips the country prefix from the full code, so "US-AL" minus "US" yields "-AL", with the
	/// hyphen kept.
	/// </summary>
	public string SubdivisionCode => Code.Replace(CountryCode, "");

	/// <summary>
	/// The constructor is private, so the only instances are the entries in List.
	/// </summary>
	private ISO3166Alpha2(
		string country_code,
		string subdivision_name,
		string code)
	{
		this.CountryCode = country_code;
		this.SubdivisionName = subdivision_name;
		this.Code = code;
	}

	/// <summary>
	/// Resolves the enum to its ISO record and compares its two-letter code against each entry's
	/// CountryCode. The result is a lazy filter over List and is empty for any country with no
	/// entries, for example anything other than "US" or "CA".
	/// </summary>
	public static IEnumerable<ISO3166Alpha2> ForCountry(Countries country)
	{
		var countryISO = ISO3166.FromCountry(country);
		return List.Where(a => a.CountryCode == countryISO.TwoLetterCode);
	}

	public static ISO3166Alpha2 FromState(States state)
	{
		// Turns the enum member name into a code by swapping underscores for hyphens, so a member
		// named US_AL becomes "US-AL". A value with no named member makes GetName return null, and
		// the Replace call then throws.
		var name = Enum.GetName(state).Replace('_', '-');
		// Find returns null when no entry's Code equals the derived name.
		return List.Find(a => a.Code == name);
	}
}
