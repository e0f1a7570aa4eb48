// A plain stand-in for Unity's UI, not Unity: a text shows nothing, it only holds its text and colour.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
    public Color color = Color.white;
}
