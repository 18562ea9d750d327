using System.Globalization;

public class Currency {
	/// <summary>
	/// An amount as text with thousands separators, whatever the machine's culture: 1234567 -> "1,234,567".
	/// </summary>
	public static string currency(int amount){
		return amount.ToString ("#,0", CultureInfo.InvariantCulture);
	}
}
