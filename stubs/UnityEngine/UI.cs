// Stand-in for UnityEngine.UI's Text and Image: they hold what the scripts write; nothing is drawn.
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
