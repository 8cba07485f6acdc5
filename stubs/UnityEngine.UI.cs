// Stand-in for Unity's UI (UnityEngine.UI): the state the game's scripts set and read, no drawing.
namespace UnityEngine.UI {
    public class Selectable : Component {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Image : Component {
        public Color color = Color.white;
    }

    public class ScrollRect : Component {
        public float horizontalNormalizedPosition;
    }
}
