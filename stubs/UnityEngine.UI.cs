// Stand-in for UnityEngine.UI, Unity's UI package: only the members that src/ calls.
namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    public class Button : Component { public bool interactable = true; }
    public class Image : Component { public Color color; }
}
