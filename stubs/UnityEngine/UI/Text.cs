// Stand-in for Unity's UnityEngine.UI.Text (engine not available here): keeps its text.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public string text = "";
    }
}
