// Stand-in for Unity's LineRenderer (engine not available here): keeps its points and width, draws nothing.
namespace UnityEngine
{
    public class LineRenderer : Component
    {
        public float widthMultiplier = 1;
        [SerializeField] Vector3[] m_Positions = new Vector3[0];

        public int positionCount
        {
            get { return m_Positions.Length; }
            set { System.Array.Resize(ref m_Positions, value); }
        }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) => m_Positions[index];
    }
}
