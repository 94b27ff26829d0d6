// Stand-in for Unity's UnityEngine.UI.VertexHelper and UIVertex (engine not available here): keeps the quads it is given.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        public readonly List<UIVertex[]> quads = new List<UIVertex[]>();
        public void Clear() { quads.Clear(); }
        public void AddUIVertexQuad(UIVertex[] verts) { quads.Add(verts); }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
        public static UIVertex simpleVert = new UIVertex { color = new Color32(255, 255, 255, 255) };
    }
}
