using UnityEngine;

public class Player : MonoBehaviour
{
    public InputType InputMethod;
    // The number that SantaMovement puts into axis and button names, e.g. "A_1".
    public int PlayerID = 1;

    public int GetPlayerID()
    {
        return PlayerID;
    }
}
