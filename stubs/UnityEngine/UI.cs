// Stands in for the Unity engine's UI module (UnityEngine.UI): nothing is drawn; the host prints
// the texts and buttons.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color;
    }

    public class Button : Component
    {
        public bool interactable = true;

        public bool IsInteractable()
        {
            return interactable;
        }
    }
}
