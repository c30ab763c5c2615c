// Replacement for the traffic asset's manager: the one instance that the traffic's cleanup reads,
// with the player it measures from and the live traffic counts.
using UnityEngine;

public class AIContoller : MonoBehaviour
{
    public static AIContoller manager;
    public GameObject player;
    public int currentHumans;
    public int currentVehicles;

    void Awake()
    {
        manager = this;
    }
}
