using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a saved PlayerPrefs value in the Text on its object.
/// </summary>
public class show_values : MonoBehaviour {

	public string key;

	public void show() {
		GetComponent<Text>().text = PlayerPrefs.GetInt(key).ToString();
	}
}
