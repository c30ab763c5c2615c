/*
 * Walks one passenger through a chain of waypoints under the bus once GamePlay enables this
 * component. Two seconds after wake, it picks the waypoint group from its GameObject name. When
 * the last point is reached it sits, increments GamePlay.passengersSitCount, and removes itself.
 * The passenger that makes the count match passengersCount hands control back to the bus.
 */
using UnityEngine;

public partial class PassengerMove : MonoBehaviour
{
    GamePlay gamePlay;
    public Transform[] wayPoints;
    public float speed;
    public int curWaypoint = 0;
    public GameObject bus;
    public GameObject wayPointsObject;
    int numberOfWaypoints1, numberOfWaypoints2, numberOfWaypoints3;
    private void Awake()
    {
        // The two-second delay gives the scene time to load; FindObjectOfType and the bus lookups
        // run afterwards.
        Invoke("GetData",2f);
    }

    private void GetData()
    {
        gamePlay = (GamePlay)FindObjectOfType(typeof(GamePlay));
        // Male1, Male2 and Female1 use WayPoints1, WayPoints2 and WayPoints3; the children in
        // order form the path.
        if (gameObject.name == "Male1")
        {
            wayPointsObject = bus.transform.Find("WayPoints1").gameObject;
            numberOfWaypoints1 = wayPointsObject.transform.childCount;
            wayPoints = new Transform[numberOfWaypoints1];
            Debug.Log(numberOfWaypoints1);
            for (int i = 0; i < numberOfWaypoints1; i++)
            {
                wayPoints[i] = wayPointsObject.transform.GetChild(i).transform;
            }
        }
        else if (gameObject.name == "Male2")
        {
            wayPointsObject = bus.transform.Find("WayPoints2").gameObject;
            numberOfWaypoints2 = wayPointsObject.transform.childCount;
            wayPoints = new Transform[numberOfWaypoints2];
            for (int i = 0; i < numberOfWaypoints2; i++)
            {
                wayPoints[i] = wayPointsObject.transform.GetChild(i).transform;
            }
        }
        else if (gameObject.name == "Female1")
        {
            wayPointsObject = bus.transform.Find("WayPoints3").gameObject;
            numberOfWaypoints3 = wayPointsObject.transform.childCount;
            wayPoints = new Transform[numberOfWaypoints3];
            Debug.Log(numberOfWaypoints3);

            for (int i = 0; i < numberOfWaypoints3; i++)
            {
                wayPoints[i] = wayPointsObject.transform.GetChild(i).transform;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (curWaypoint < wayPoints.Length)
        {
            target = wayPoints[curWaypoint].position;
            moveDirection = target - transform.position;
            velocity = GetComponent<Rigidbody>().velocity;
            // Within 1 unit the passenger moves on to the next waypoint and keeps the body's
            // current velocity for that frame.
            if (moveDirection.magnitude < 1)
            {
                curWaypoint++;
                print(curWaypoint);
            }
            else
            {
                velocity = moveDirection.normalized * speed;
            }
        }
        else
        {
            velocity = Vector3.zero;
            // Destroy(this) removes only this component, so the count goes up once per passenger
            // and Update stops.
            GamePlay.passengersSitCount++;
            Sit();
            Destroy(this);
        }
        GetComponent<Rigidbody>().velocity = velocity;
        transform.LookAt(target);
       
    }
    void Sit()
    {
        GetComponent<Animator>().SetBool("Sit", true);
        // After the loop curWaypoint equals Length, so curWaypoint - 1 is the last waypoint;
        // parenting to its group makes the passenger ride along with the bus.
        transform.position = wayPoints[curWaypoint - 1].transform.position;
        transform.rotation = wayPoints[curWaypoint - 1].transform.rotation;
        transform.parent = wayPoints[curWaypoint - 1].transform.parent;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        // With three passengers, only the third to sit makes 3 == 3 and reactivates the bus.
        if (GamePlay.passengersSitCount == GamePlay.passengersCount)
        {
            gamePlay.ActiveBusControls();
        }

    }
}
