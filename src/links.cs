using UnityEngine;

/// <summary>
/// The publisher's addresses, as settings, on the store address that custom_banner_timer uses: the
/// app's own page, and the publisher's page by its company name.
/// </summary>
public class links : MonoBehaviour {

	public static string rate_us_link = "https://play.google.com/store/apps/details?id=" + Application.identifier;

	public static string more_games_link = "https://play.google.com/store/apps/developer?id=" + Application.companyName;

	public static string more_games_link1 = more_games_link;

	public static string privacy_link = more_games_link;

	public static string fb_link = more_games_link;
}
