// Stand-in for the Unity engine, not the engine: IMGUI draws nothing on a screen; each call is
// recorded for the host to read (Host.Gui), and a button answers a click the host queued.
namespace UnityEngine
{
    public static class GUI
    {
        public static int depth;
        public static Color color = new Color(1, 1, 1, 1);

        /// <summary>
        /// This stub draws nothing. It returns true only if the host queued a click with exactly
        /// this caption, whatever the rect.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Host.drawing.Add(new GuiItem("Button", position, text));
            return Host.clicks.Remove(text);
        }

        public static void Box(Rect position, string text, GUIStyle style) => Host.drawing.Add(new GuiItem("Box", position, text));

        public static void Label(Rect position, string text, GUIStyle style) => Host.drawing.Add(new GuiItem("Label", position, text));

        public static void DrawTexture(Rect position, Texture image) => Host.drawing.Add(new GuiItem("Texture", position, image.name ?? ""));
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle box = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { ARGB32 }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        /// <summary>
        /// Empty in this stub; Unity uploads the pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }
}
