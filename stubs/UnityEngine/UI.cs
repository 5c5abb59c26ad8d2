// Stand-in for the Unity engine (not its code): the UI parts the game's scripts set. Sprites are
// named blank placeholders.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Canvas : Component { }

    public class RectTransform : Transform { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement { }
