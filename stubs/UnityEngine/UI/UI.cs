// Stand-in for Unity's UI (not Unity's code): a text and a button that keep what is set on them;
// nothing is drawn.
namespace UnityEngine.UI {

    public class Text : Component {
        public string text = "";
    }

    public class Button : Component {
        public bool interactable = true;
    }
}
