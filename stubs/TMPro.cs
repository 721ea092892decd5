// A plain stand-in for TextMesh Pro: the text component that src/Scripts write to.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
