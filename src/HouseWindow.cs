/*
 * Only holds a house window's Dark and Bright sprites.
 */
using UnityEngine;

public class HouseWindow : MonoBehaviour
{
    public Sprite Dark, Bright;
}
