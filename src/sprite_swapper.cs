using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A settings button: switches its Image between the on and the off sprite.
/// </summary>
public class sprite_swapper : MonoBehaviour {

	public Sprite on_sprite;

	public Sprite off_sprite;

	public void sprite_swap() {
		swap();
	}

	public void sprite_swap2() {
		swap();
	}

	void swap() {
		Image image = GetComponent<Image>();
		image.sprite = image.sprite == on_sprite ? off_sprite : on_sprite;
	}
}
