/*
 * Despawns a spawned human or vehicle once it is beyond clearDistance from the player and off
 * every camera, then lowers the matching live count in AIContoller.manager.
 */
using UnityEngine;

public class DestroyGameObject : MonoBehaviour
{
    public GameObject myRoot;
    public Renderer myBody;
    public bool human;
    public bool vehicle;
    public float clearDistance = 150;

    void Update()
    {
        if (!AIContoller.manager.player)
            return;

        if (Vector3.Distance(transform.position, AIContoller.manager.player.transform.position) > clearDistance &&
            !myBody.isVisible)
        {
            // Destroys myRoot rather than this component's object, so the whole spawned hierarchy
            // is removed.
            Destroy(myRoot);
            if (human)
                AIContoller.manager.currentHumans--;
            if (vehicle)
                AIContoller.manager.currentVehicles--;
        }
    }
}
