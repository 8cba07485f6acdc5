// Stand-in for TextMeshPro (TMPro): a text component that only holds its text.
namespace TMPro {
    public class TMP_Text : UnityEngine.Component {
        public string text;
    }
}
