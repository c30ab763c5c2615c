/*
 * Checks level setup and the play loop of the GamePlay scene through the status line returned by
 * Player.Do and through PlayUI, found fresh in the scene each time. Levels set a countdown, sky,
 * light, weather and the bus's start point from their level number. The tests check that standing
 * on the pick point fills a parking bar and boards three passengers, and that the drop point pays
 * and unlocks the next level. Water and an expired countdown fail the level, and traffic is
 * culled.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Looked up on each use rather than cached, so it returns the PlayUI of whichever scene is
    /// built now.
    /// </summary>
    static PlayUI UI
    {
        get { return (PlayUI)Object.FindObjectOfType(typeof(PlayUI)); }
    }

    [Fact]
    public void LevelOneSetsCountdownGrassLookBusAtSpawnAndTouchControls()
    {
        string line = PlayLevelOne();
        Assert.Contains("music 0.5", line);
        Assert.Contains("sky Grass, light 1 | on: TpsCamera, PickPoint, Arrows |", line);
        PlayUI ui = UI;
        Assert.True(ui.levels[0].activeSelf);
        Assert.False(ui.levels[1].activeSelf);
        // 200 seconds reads 03:20 at start. After one second it reads 03:19, as the later tests
        // expect.
        Assert.Equal(200, ui.time);
        // The bus starts at the first child of the active level object.
        Assert.Equal(ui.levels[0].transform.GetChild(0).position, ui.Bus1.transform.position);
        RCC_CarControllerV3 car = ui.Bus1.GetComponent<RCC_CarControllerV3>();
        Assert.True(car.NGear && car.semiAutomaticGear);
        Assert.Equal(RCC_Settings.MobileController.TouchScreen, RCC_Settings.Instance.mobileController);
    }

    [Theory]
    [InlineData(5, "03:19", "Grass, light 1", "TpsCamera, PickPoint, Arrows")]
    [InlineData(6, "03:29", "Desert, light 1", "TpsCamera, PickPoint, Arrows")]
    [InlineData(9, "04:39", "Grass, light 1", "TpsCamera, PickPoint, Arrows")]
    [InlineData(11, "04:19", "Snow, light 1", "TpsCamera, Snow, PickPoint, Arrows")]
    [InlineData(12, "02:29", "Grass, light 0.3", "TpsCamera, Rain, RainSprite, PickPoint, Arrows, Light sound")]
    public void LevelTableSetsCountdownAndWeatherLook(int level, string countdown, string sky, string shown)
    {
        StartLevel(level);
        // Each countdown is read one second after start, so the level's time minus one is shown.
        // For example, level 6 shows 03:29 = 209, so it starts at 210, and level 12 shows 02:29,
        // so it starts at 150.
        Assert.Contains("TimeText " + countdown + " | music 0.5 | seated 0/3 | sky " + sky + " | on: " + shown + " |", Do("wait 1"));
    }

    [Fact]
    public void CountdownShowsMinutesAndSecondsThenFailsAtZero()
    {
        PlayLevelOne();
        Assert.Contains("TimeText 03:19", Do("wait 1"));
        // 1 + 199 seconds use up all 200. The level fails with 00:00 shown, one interstitial and
        // the game frozen at timeScale 0.
        Assert.Contains("| LevelFailPanel |", Do("wait 199"));
        Assert.Equal("00:00", UI.TimeText.text);
        Assert.Equal(1, Count("Ad shown: interstitial"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void StandingOnThePickPointFillsTheBarThenStopsTheBusAndSendsPassengers()
    {
        PlayLevelOne();
        // Arriving already shows 1% (see LeavingThePickPointEmptiesTheBar), so 51% is that plus
        // one second's fill. The further 1.1 seconds lets the bar finish.
        Assert.Contains("parking 51%", Do("drive PickPoint", "wait 1"));
        GameObject pickPoint = GameObject.Find("PickPoint");
        Do("wait 1.1");
        GameObject bus = UI.Bus1;
        Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(pickPoint.transform.position, bus.transform.position);
        // Once the bar is full, the pick point and the Parking object are destroyed, which the
        // bool conversion of the found objects shows.
        Assert.False(pickPoint);
        Assert.False(GameObject.Find("Parking"));
        Assert.True(bus.transform.Find("Doors").GetComponent<Animator>().GetBool("DoorOpen"));
        foreach (GameObject passenger in bus.GetComponent<GamePlay>().passengers)
        {
            Assert.True(passenger.GetComponent<Animator>().GetBool("Walk"));
            Assert.True(passenger.GetComponent<PassengerMove>().enabled);
        }
        // While the passengers walk, the bus is kinematic and Player refuses to drive it.
        Assert.Equal("The bus is held while passengers board", Do("drive DropPoint"));
    }

    [Fact]
    public void PassengersWalkTheirOwnPathsSitAndRideThenTheBusIsFreed()
    {
        PlayLevelOne();
        // PickUpAndBoard allows 2.1 seconds for the bar and 6 for the walk. Afterwards all three
        // passengers are seated and the drop point replaces the pick point.
        Assert.Contains("seated 3/3 | sky Grass, light 1 | on: TpsCamera, DropPoint, Arrows", PickUpAndBoard());
        GameObject bus = UI.Bus1;
        string[] riders = { "Male1", "Male2", "Female1" };
        for (int i = 0; i < 3; i++)
        {
            Transform seat = bus.transform.Find("WayPoints" + (i + 1)).Find("Seat");
            Transform rider = bus.transform.Find("WayPoints" + (i + 1)).Find(riders[i]);
            // Each rider ends on the Seat under its own WayPoints object under the bus.
            Assert.Equal(seat.position, rider.position);
            Assert.True(rider.GetComponent<Animator>().GetBool("Sit"));
        }
        Assert.False(bus.transform.Find("Doors").GetComponent<Animator>().GetBool("DoorOpen"));
        Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
        Do("drive SpawnPoint");
        // After the bus moves, the first rider is still on its seat, so riders travel with the
        // bus.
        Assert.Equal(bus.transform.Find("WayPoints1").Find("Seat").position, bus.transform.Find("WayPoints1").Find("Male1").position);
    }

    [Fact]
    public void DropOffCompletesPaysTimeLeftTimesTenAndUnlocksTheNextLevel()
    {
        PlayLevelOne();
        string line = Complete();
        // Pay is the seconds left times ten. It is added to the 100 cash the menu starts from.
        int cash = UI.time * 10;
        Assert.Contains("| LevelCompletePanel | CashText " + cash + " |", line);
        Assert.Equal(100 + cash, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal("T", PlayerPrefs.GetString("LevelTwoUnL"));
        Assert.Equal(1, Count("Ad shown: interstitial"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void CompletingLevel15UnlocksNothing()
    {
        StartLevel(15);
        Complete();
        Assert.StartsWith("GamePlay | LevelCompletePanel", Player.Status());
        // The prefs file holds no unlock key at all after level 15 is completed.
        Assert.DoesNotContain("UnL", System.IO.File.ReadAllText(PrefsPath));
    }

    [Fact]
    public void WaterFailsTheLevelOnce()
    {
        PlayLevelOne();
        Assert.Contains("| LevelFailPanel |", Do("drive Water", "wait 1"));
        Assert.Equal(1, Count("Ad shown: interstitial"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void NoCompletionAfterFallingIntoWater()
    {
        PlayLevelOne();
        PickUpAndBoard();
        Assert.Contains("| LevelFailPanel |", Do("drive Water", "drive DropPoint", "wait 3"));
        // After falling in the water, reaching the drop point pays nothing, and cash stays at the
        // starting 100.
        Assert.Equal(100, PlayerPrefs.GetInt("TotalCash"));
    }

    [Fact]
    public void LeavingThePickPointEmptiesTheBar()
    {
        PlayLevelOne();
        Do("drive PickPoint", "wait 1");
        // Leaving the point resets the bar to 0%, and coming back starts again from 1%.
        Assert.Contains("parking 0%", Do("drive SpawnPoint"));
        Assert.Contains("parking 1%", Do("drive PickPoint"));
    }

    [Fact]
    public void FarUnseenTrafficIsRemovedAndCounted()
    {
        PlayLevelOne();
        // The pedestrian is marked seen so it is kept. The unseen vehicle survives at the start
        // and is removed only after the bus moves to the drop point.
        GameObject.Find("Pedestrian").GetComponent<Renderer>().isVisible = true;
        Assert.Contains("traffic 1 vehicles, 1 humans", Do("wait 1"));
        Assert.Contains("traffic 0 vehicles, 1 humans", Do("drive DropPoint", "wait 1"));
        Assert.False(GameObject.Find("Vehicle"));
        Assert.True(GameObject.Find("Pedestrian"));
    }
}
