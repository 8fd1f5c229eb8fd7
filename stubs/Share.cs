// Stand-in for the native share-sheet plug-in: logs what the share sheet would share.
using UnityEngine;

public class Share : MonoBehaviour
{
    public string text = "";

    public void share_game()
    {
        Debug.Log("share: " + text);
    }
}
