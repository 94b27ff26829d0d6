// Stand-in for Unity's UnityEngine.UI.Graphic and MaskableGraphic (engine not available here): no drawing; a dirty graphic rebuilds its mesh at the end of the frame.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        protected static Texture2D s_WhiteTexture = new Texture2D(1, 1);
        public Color color = Color.white;
        bool m_Dirty;
        readonly VertexHelper m_Mesh = new VertexHelper();

        /// <summary>The mesh built by the last rebuild (the host's show prints its quad count).</summary>
        public VertexHelper mesh => m_Mesh;
        public RectTransform rectTransform => transform as RectTransform;
        public virtual Texture mainTexture => s_WhiteTexture;

        public void SetVerticesDirty() { m_Dirty = true; }
        public void SetMaterialDirty() { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }

        void OnEnable() { m_Dirty = true; }
        void LateUpdate()
        {
            if (!m_Dirty) return;
            m_Dirty = false;
            OnPopulateMesh(m_Mesh);
        }
    }

    public class MaskableGraphic : Graphic { }
}
