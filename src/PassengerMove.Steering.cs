using UnityEngine;

public partial class PassengerMove
{
    // Update's per-frame steering: the waypoint aimed at, the way to it and the body's velocity.
    Vector3 target;
    Vector3 moveDirection;
    Vector3 velocity;
}
