using UnityEngine;

public class read_date : MonoBehaviour {

	/// <summary>
	/// A build setting: a release build shows ads.
	/// </summary>
	public static bool dev_release = true;
}
