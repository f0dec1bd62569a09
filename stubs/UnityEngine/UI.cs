// Stand-in for Unity's UI components (UnityEngine.UI Text and Image): they hold what they would draw.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
        public Color color = new Color(1, 1, 1);
    }
}
