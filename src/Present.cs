/*
 * Takes its sprite from its PresentSpawner by index; Caught removes the present from the scene.
 */
using UnityEngine;

public class Present : MonoBehaviour
{
    public PresentSpawner PresentSpawner;

    public void SetPresentSprite(int p)
    {
        GetComponent<SpriteRenderer>().sprite = PresentSpawner.GetPresentSprite(p);
    }

    public void Caught()
    {
        Destroy(gameObject);
    }
}
