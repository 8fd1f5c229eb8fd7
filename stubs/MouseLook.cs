// Stand-in for the standard mouse-look component: the scripts only switch it off.
public class MouseLook : UnityEngine.MonoBehaviour { }
