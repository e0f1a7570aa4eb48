using UnityEngine;
using UnityEngine.UI;

public class AnnouncerText : MonoBehaviour
{
    private const float _showTime = 3f;

    /// <summary>
    /// Shows the text in the colour, and removes the object a few seconds later.
    /// </summary>
    public void StartText(string text, Color color)
    {
        Text t = GetComponent<Text>();
        t.text = text;
        t.color = color;
        Invoke("Remove", _showTime);
    }

    void Remove()
    {
        Destroy(gameObject);
    }
}
