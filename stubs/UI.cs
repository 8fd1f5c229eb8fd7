// Stand-in for the engine's UI (namespace UnityEngine.UI): a Text keeps its string, an Image its
// sprite. Nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour { public Sprite sprite; }
}

namespace UnityEngine
{
    public class Sprite : Object { }
}
