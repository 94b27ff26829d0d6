// Stand-in for Unity's UnityEngine.UI.RawImage (engine not available here): keeps its UV rectangle.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }
}
