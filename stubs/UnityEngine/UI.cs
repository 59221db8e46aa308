// Stand-in for the Unity engine: the UI components that src/ sets.
namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
