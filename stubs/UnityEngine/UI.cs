// A plain stand-in for the Unity engine's UI: a Text keeps the string it is given; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
