/*
 * Reskins a house for any team other than A by swapping each child sprite for its counterpart from
 * the bouncylegs2 sprite set. The counterpart is found by appending "2" to the current sprite name
 * and looking that name up in a parallel array, so the set must hold a matching sprite for every
 * renderer touched. The lookups depend on a fixed child order under the house.
 */
using UnityEngine;

public class SetTeamSpritesHouse : MonoBehaviour
{
    Sprite[] sprites;
    string[] names;

    public string TeamLetter = "A";

    void Start()
    {
        if (TeamLetter != "A")
        {
            SetTeamBSprites();
        }
    }

    void SetTeamBSprites()
    {
        sprites = Resources.LoadAll<Sprite>("bouncylegs2");
        // Kept parallel to sprites, so Array.IndexOf on a name gives that sprite's index.
        names = new string[sprites.Length];
        for (int i = 0; i < names.Length; i++)
        {
            names[i] = sprites[i].name;
        }
        setLeg(0);
        setLeg(1);
        setBody();
    }

    private void setBody()
    {
        // Child order is fixed: children 0 and 1 are the legs and child 2 is the body.
        GameObject body = transform.GetChild(2).gameObject;
        SpriteRenderer bodySr = body.GetComponent<SpriteRenderer>();
        bodySr.sprite = sprites[System.Array.IndexOf(names, "body2")];

        setWindow(body);
        setCanons(body);


    }

    private void setWindow(GameObject parent)
    {
        // Under the body, child 1 holds the windows and child 3 holds the cannons.
        GameObject windows = parent.transform.GetChild(1).gameObject;
        SpriteRenderer[] windowSprites = windows.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < windowSprites.Length; i++)
        {
            string nameNext = windowSprites[i].sprite.name + "2";
            windowSprites[i].sprite = sprites[System.Array.IndexOf(names, nameNext)];
        }

        HouseWindow hw = windows.GetComponentInChildren<HouseWindow>();
        hw.gameObject.transform.localScale = new Vector3(.9f,.9f,.9f);
        // The window's stored Dark and Bright sprites get the same suffix lookup as the renderers.
        string name = hw.Dark.name + "2";
        hw.Dark = sprites[System.Array.IndexOf(names, name)];
        name = hw.Bright.name + "2";
        hw.Bright = sprites[System.Array.IndexOf(names, name)];


        // Child 4 of the windows object is scaled to 0.9, as the HouseWindow object is.
        GameObject star = windows.transform.GetChild(4).gameObject;
        star.transform.localScale = new Vector3(.9f, .9f, .9f);
    }

    private void setCanons(GameObject parent)
    {
        GameObject rightCanons = parent.transform.GetChild(3).gameObject;
        SpriteRenderer[] canonSprites = rightCanons.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < canonSprites.Length; i++)
        {
            string nameNext = canonSprites[i].sprite.name + "2";
            canonSprites[i].sprite = sprites[System.Array.IndexOf(names, nameNext)];
        }
    }

    private void setLeg(int legChildIndex)
    {
            GameObject rightLeg = transform.GetChild(legChildIndex).gameObject;
            SpriteRenderer[] legSprites = rightLeg.GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < legSprites.Length; i++)
            {
                string nameNext = legSprites[i].sprite.name + "2";
                legSprites[i].sprite = sprites[System.Array.IndexOf(names, nameNext)];
            }
        
    }
}
