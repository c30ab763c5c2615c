/*
 * Runs one level's bus play from trigger contacts. On entry it finds the current level's
 * "Passengers" children. Holding inside a "PickPoint" fills a radial image, then boards passengers
 * through PassengerMove, which calls back ActiveBusControls once every passenger is seated. That
 * call reveals the level's "DropPoint". Holding there pays cash and unlocks the next level, and
 * touching "Water" fails the level. Both outcomes pause time and set isGameOver so they happen
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    public Image parkingImage;
    public GameObject doors;
    public GameObject[] passengers;
    public GameObject passengersObject;
    /// <summary>
    /// Static so PassengerMove can compare seated passengers against this total; Start resets both
    /// counters because static values survive scene reloads.
    /// </summary>
    public static int passengersCount;
    public static int passengersSitCount;
    public GameObject levelFailPanel;
    public GameObject levelCompletePanel;
    public GameObject playPanel;
    /// <summary>
    /// Set by the first fail or complete result so that repeated trigger callbacks cannot show
    /// panels, pay cash or show ads a second time.
    /// </summary>
    bool isGameOver;

    int cashEarned, totalCash;
    public Text cashText;
    PlayUI playUI;

    private void Start()
    {
        passengersCount = 0;
        passengersSitCount = 0;
        playUI = (PlayUI)FindObjectOfType(typeof(PlayUI));
        // Needs playUI first, because the passenger lookup goes through its level list.
        GetAllPassengers();
    }
    private void GetAllPassengers()
    {
        // Level numbers are 1-based, so level 1 is levels[0]; the child must be named exactly
        // "Passengers".
        passengersObject = playUI.levels[PlayUI.getWhichLevel-1].transform.Find("Passengers").gameObject;
        passengersCount = passengersObject.transform.childCount;
        Debug.Log(passengersCount);
        passengers = new GameObject[passengersCount];
        for (int i = 0; i < passengersCount; i++)
        {
            passengers[i] = passengersObject.transform.GetChild(i).gameObject;
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("PickPoint"))
        {
            parkingImage.gameObject.SetActive(true);
            if (parkingImage.fillAmount == 1)
            {
                PickPassengers();
                parkingImage.gameObject.SetActive(false);
                // Snaps the bus onto the stop's pose while the now-kinematic body waits for
                // boarding. Destroying the pick point then keeps it from triggering a second
                // pickup.
                transform.position = other.transform.position;
                transform.rotation = other.transform.rotation;
                Destroy(other.gameObject);
                parkingImage.fillAmount = 0;
            }
            parkingImage.fillAmount += 0.01f;
        }
        if (other.gameObject.CompareTag("Water")&&!isGameOver)
        {
            playPanel.SetActive(false);
            levelFailPanel.SetActive(true);
            isGameOver = true;
            AdsManager.Instance.ShowInterstitial();
            // A timeScale of 0 halts physics, which also stops further trigger callbacks until
            // another scene restores the scale.
            Time.timeScale = 0;
        }
        if (other.gameObject.CompareTag("DropPoint"))
        {
            parkingImage.gameObject.SetActive(true);
            if (parkingImage.fillAmount == 1&&!isGameOver)
            {
                playPanel.SetActive(false);
                levelCompletePanel.SetActive(true);
                // Pay is ten per unit of playUI.time; for example, a time of 45 adds 450 to the
                // saved "TotalCash".
                cashEarned = playUI.time*10;
                cashText.text = cashEarned.ToString();
                totalCash = PlayerPrefs.GetInt("TotalCash");
                PlayerPrefs.SetInt("TotalCash",totalCash+cashEarned);
                UnlockLevels();
                isGameOver = true;
                AdsManager.Instance.ShowInterstitial();
                Time.timeScale = 0;
            }
            parkingImage.fillAmount += 0.01f;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving either zone resets its hold timer, so a partial hold does not carry over to the
        // next entry.
        if (other.gameObject.CompareTag("PickPoint"))
        {
            parkingImage.fillAmount = 0;
        }
        if (other.gameObject.CompareTag("DropPoint"))
        {
            parkingImage.fillAmount = 0;
        }
    }
    void PickPassengers()
    {
        // Kinematic stops physics from moving the bus while passengers walk into it;
        // ActiveBusControls turns physics back on.
        GetComponent<Rigidbody>().isKinematic = true;
        doors.GetComponent<Animator>().SetBool("DoorOpen", true);
        for (int i = 0; i < passengersCount; i++)
        {
            passengers[i].GetComponent<Animator>().SetBool("Walk", true);
            // Enabling the PassengerMove component starts its Update movement along its waypoints.
            passengers[i].GetComponent<PassengerMove>().enabled = true;
        }
    }
    /// <summary>
    /// Called by PassengerMove.Sit once the seated count reaches passengersCount; it closes the
    /// doors and reveals the drop zone.
    /// </summary>
    public void ActiveBusControls()
    {
        doors.GetComponent<Animator>().SetBool("DoorOpen", false);
        GetComponent<Rigidbody>().isKinematic = false;
        playUI.levels[PlayUI.getWhichLevel - 1].transform.Find("DropPoint").gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads the "Level" preference stored by MainMenu.OnLevelClick and marks level n+1 unlocked
    /// with "T"; level 15 or any other value writes nothing.
    /// </summary>
    public void UnlockLevels()
    {
        if (PlayerPrefs.GetInt("Level")==1)
        {
            PlayerPrefs.SetString("LevelTwoUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 2)
        {
            PlayerPrefs.SetString("LevelThreeUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 3)
        {
            PlayerPrefs.SetString("LevelFourUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 4)
        {
            PlayerPrefs.SetString("LevelFiveUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 5)
        {
            PlayerPrefs.SetString("LevelSixUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 6)
        {
            PlayerPrefs.SetString("LevelSevenUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 7)
        {
            PlayerPrefs.SetString("LevelEightUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 8)
        {
            PlayerPrefs.SetString("LevelNineUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 9)
        {
            PlayerPrefs.SetString("LevelTenUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 10)
        {
            PlayerPrefs.SetString("LevelElevenUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 11)
        {
            PlayerPrefs.SetString("LevelTwelveUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 12)
        {
            PlayerPrefs.SetString("LevelThirteenUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 13)
        {
            PlayerPrefs.SetString("LevelFourteenUnL", "T");
        }
        else if (PlayerPrefs.GetInt("Level") == 14)
        {
            PlayerPrefs.SetString("LevelFifteenUnL", "T");
        }

    }
}
