/*
 * Plays each game mode through the game's own controllers and checks what the player sees and
 * earns: a garage-tuned car in free ride, races against AI cars, delivery and police missions with
 * a timer, the reward box, traffic, NOS, pausing and the HUD. Each test starts a mode with
 * StartGame (0 race, 1 police, 2 delivery, 3 free ride), teleports the player, advances time with
 * Run and asserts on named objects. Some tests set values such as rank or timer directly to
 * isolate one rule.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : Game
{
    static GameState State { get { return GameState.instanse; } }

    /// <summary>Drives to that waypoint of the route the race picked.</summary>
    static void DriveTo(int waypoint)
    {
        Vector3 p = RacingMaster.instance.selectedWay.waypoints[waypoint].position;
        Drive(p.x, p.z);
    }

    /// <summary>
    /// Reaches waypoints 1, 2 and 3 in turn; the race test shows that arriving at 3 ends the race.
    /// </summary>
    static void FinishRace()
    {
        DriveTo(1);
        DriveTo(2);
        DriveTo(3);
    }

    /// <summary>
    /// Car1 is bought, painted green and given beep 2 in the garage. Free ride must then spawn only
    /// that car, with that paint and horn, and with speed, torque, steering and NOS equal to
    /// PowerManager.calPower over the upgrades saved under car1.
    /// </summary>
    [Fact]
    public void ThePlayerDrivesTheCarChosenAndTunedInTheGarage()
    {
        Garage.NextCar(1);
        Buy();
        Garage.SetBodyColor("#00FF00FF");
        Garage.SetBeep(2);
        Garage.SaveCash(0);
        StartGame(3);
        RCC_CarControllerV3 car = RCC_Camera.instance._playerCar;
        Assert.Equal("Car1", car.name);
        Assert.True(Active("Car1") && !Active("Car0") && !Active("Car2"));
        Assert.Equal("#00FF00FF", Hex(BodyMaterial("Car1").GetColor("_Color")));
        var saved = new Car();
        saved.Load("car1");
        CarBasicInfo info = car.GetComponent<CarBasicInfo>();
        Assert.Equal(PowerManager.calPower(PowerManager.Speed, info, saved, -1), car.maxspeed);
        Assert.Equal(PowerManager.calPower(PowerManager.Acceleration, info, saved, -1), car.engineTorque);
        Assert.Equal(PowerManager.calPower(PowerManager.Controll, info, saved, -1), car.steerAngle);
        Assert.Equal(PowerManager.calPower(PowerManager.NOS, info, saved, -1), (float)State.maxNos);
        Assert.Equal(2, State.beepid);
        State.ShotBeep();
        Assert.Same(GeneralData.Instance.beeps[2], Find<AudioSource>("Horn").clip);
        Assert.True(Find<AudioSource>("Horn").isPlaying);
        NoErrors();
    }

    /// <summary>
    /// Three AI cars plus the player make four, so the rank reads 3 I 4 on the grid and 1 I 4 after
    /// the player reaches waypoint 3. Each AI must follow the chosen route with a speed cap of at
    /// least 70 and below 100.
    /// </summary>
    [Fact]
    public void ARaceRunsFromTheGridPastEachCheckpointToTheRewardBox()
    {
        StartGame(0, 1);
        RacingMaster race = RacingMaster.instance;
        Assert.Equal(3, race.cars.Count);
        Assert.All(race.cars.Select(c => c.GetComponent<RCC_AICarController>()), ai =>
            Assert.True(ai.limitSpeed && ai.maximumSpeed >= 70 && ai.maximumSpeed < 100 && ai.waypointsContainer == race.selectedWay));
        Assert.Equal(new Vector3(-3.5f, 0.6f, -3.5f), RCC_Camera.instance.playerCar.position);
        Assert.Equal("3 I 4", Find<Text>("Rank").text);
        DriveTo(1);
        // Reaching waypoint 1 moves the target on: dest shows waypoint 2 and nextdest waypoint 3;
        // after waypoint 2, nextdest is empty.
        Assert.Equal(2, race.PlayerCurrentWayPoint);
        Assert.True(Find<AudioSource>("Racing").isPlaying);
        Assert.Same(race.selectedWay.waypoints[2], race.dest.p);
        Assert.Same(race.selectedWay.waypoints[3], race.nextdest.p);
        DriveTo(2);
        Assert.Null(race.nextdest.p);
        DriveTo(3);
        Assert.True(State.gameEnded);
        Assert.True(Active("Race Over View"));
        Assert.Equal("1 I 4", Find<Text>("Rank").text);
        // First place on difficulty 1 offline must open a box with 4 chances.
        Run(3.5f);
        Assert.True(Active("Reward Box View"));
        Assert.Equal(4, RewardController.instance.chances);
        Assert.Equal(8, Find("Cards").transform.childCount);
        NoErrors();
    }

    [Fact]
    public void ARaceCanTakeEachRoute()
    {
        // The seed makes the twelve picks repeatable; each ResetBtn reloads the race, and both
        // Route0 and Route1 must come up.
        Random.InitState(1);
        StartGame(0);
        var routes = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 12; i++)
        {
            routes.Add(RacingMaster.instance.selectedWay.name);
            State.ResetBtn();
            Run(4);
        }
        Assert.Equal(new[] { "Route0", "Route1" }, routes.OrderBy(r => r));
    }

    /// <summary>
    /// For example, first place on difficulty 0 offline gets 5 chances, and last place on
    /// difficulty 2 offline gets 0.
    /// </summary>
    [Theory]
    [InlineData(1, 0, false, 5)]
    [InlineData(2, 1, true, 4)]
    [InlineData(3, 2, false, 1)]
    [InlineData(4, 0, true, 1)]
    [InlineData(4, 2, false, 0)]
    public void TheRaceBoxShrinksByRankAndDifficultyAndGrowsOnline(int rank, int difficulty, bool online, int chances)
    {
        StartGame(0, difficulty);
        FinishRace();
        // Set after the finish and before the 3.5 s run in which the box opens.
        GameRanker.instance.rank = rank;
        if (online)
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run(3.5f);
        Assert.Equal(chances, RewardController.instance.chances);
    }

    [Fact]
    public void RanksCountTheCarsAheadByCheckpointThenByDistance()
    {
        StartGame(0);
        var ai = RacingMaster.instance.cars.Select(c => c.GetComponent<RCC_AICarController>()).ToList();
        Assert.Equal(3, GameRanker.instance.rank);
        // At the start the rank is 3. With every AI car 2 waypoints on, all three are ahead,
        // giving 4; with none passed, the player leads with 1.
        ai.ForEach(c => c.totalWaypointPassed = 2);
        Run(0.1f);
        Assert.Equal(4, GameRanker.instance.rank);
        ai.ForEach(c => c.totalWaypointPassed = 0);
        Run(0.1f);
        Assert.Equal(1, GameRanker.instance.rank);
    }

    /// <summary>
    /// For a source-to-destination distance of 300, the timer must read between 48 and 49 after
    /// StartGame. Arrival must give a box with 1 chance.
    /// </summary>
    [Fact]
    public void ADeliveryHasATimerAndEndsOnArrivalWithViewZeroAndABox()
    {
        StartGame(2);
        MissitionsMaster m = MissitionsMaster.instance;
        float distance = (m.source.position - m.destination.position).magnitude;
        Assert.True(distance > m.minDistance);
        Assert.Equal(new Vector3(m.source.position.x, 0.6f, m.source.position.z), RCC_Camera.instance.playerCar.position);
        Assert.InRange(m.timer, 30 + distance / 15 - 2, 30 + distance / 15 - 1);
        Assert.True(Active("Timer") && Find<AudioSource>("DingDing").isPlaying);
        Assert.Same(m.destination, m.tagetViewer.p);
        Drive(m.destination.position.x, m.destination.position.z);
        Assert.True(Active("Mission Done View"));
        Run(4);
        Assert.Equal(1, RewardController.instance.chances);
        Assert.Equal(4, Find("Cards").transform.childCount);
        NoErrors();
    }

    /// <summary>
    /// Going online adds one chance in both outcomes: arrival gives 1 offline or 2 online, a
    /// time-out 0 or 1. Exactly one EndGame child may be active.
    /// </summary>
    [Theory]
    [InlineData(true, false, "Mission Done View", 1)]
    [InlineData(true, true, "Mission Done View", 2)]
    [InlineData(false, false, "Time Out View", 0)]
    [InlineData(false, true, "Time Out View", 1)]
    public void AMissionEndsByArrivalOrTimeOutWithABoxOneBigger(bool arrive, bool online, string view, int chances)
    {
        StartGame(2);
        if (online)
            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        if (arrive)
            Drive(MissitionsMaster.instance.destination.position.x, MissitionsMaster.instance.destination.position.z);
        else
            MissitionsMaster.instance.timer = 0.1f;
        Run(4.5f);
        Assert.True(Active(view));
        Assert.Equal(1, Find("EndGame").transform.Cast<Transform>().Count(v => v.gameObject.activeSelf));
        Assert.Equal(chances, RewardController.instance.chances);
    }

    [Fact]
    public void TheTimerShowsMinutesSecondsAndTenthsAndNeverBelowZero()
    {
        StartGame(2);
        // Pausing sets Time.timeScale to 0, as the pause test checks, so the timer values set
        // below are shown as given: 125.37 s gives 02:05 and .3, and -4 gives 00:00 and .0.
        State.PausGame();
        MissitionsMaster.instance.timer = 125.37f;
        Run(0.1f);
        Assert.Equal("02:05", Find<Text>("Timer").text);
        Assert.Equal(".3", Find<Text>("Timer Tenths").text);
        MissitionsMaster.instance.timer = -4;
        Run(0.1f);
        Assert.Equal("00:00", Find<Text>("Timer").text);
        Assert.Equal(".0", Find<Text>("Timer Tenths").text);
    }

    [Fact]
    public void PoliceModeIsTheMissionWithPoliceTraffic()
    {
        StartGame(1);
        Assert.True(Active("Police Traffic") && !Active("AI Traffic") && Active("Timer"));
        Drive(0, 0);
        Run(5);
        var police = Find<PoliceMaster>("Police Traffic").cars.Where(c => c.gameObject.activeSelf).ToList();
        // With the player at the origin, one to three police cars must be out, each 80 to 100
        // units away.
        Assert.InRange(police.Count, 1, 3);
        Assert.All(police, c => Assert.InRange((c.transform.position - RCC_Camera.instance.playerCar.position).magnitude, 80, 100));
        NoErrors();
    }

    [Fact]
    public void TrafficFillsFreeWaypointsAroundThePlayerAndTakesBackFarCars()
    {
        StartGame(2);
        Drive(0, 0);
        Run(5);
        WayPointMaster traffic = Find<WayPointMaster>("AI Traffic");
        var active = traffic.cars.Where(c => c.gameObject.activeSelf).ToList();
        // Each active car sits exactly on its own waypoint, with currentWaypoint set to that
        // waypoint's index; after moving to (1000, 1000), none stays active.
        Assert.Equal(traffic.maxCars, active.Count);
        Assert.Equal(active.Count, active.Select(c => c.Point).Distinct().Count());
        Assert.All(active, c => Assert.Equal(c.Point.position, c.transform.position));
        Assert.All(active, c => Assert.Equal(c.waypointsContainer.waypoints.IndexOf(c.Point), c.currentWaypoint));
        Drive(1000, 1000);
        Assert.DoesNotContain(traffic.cars, c => c.gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void FreeRideHasTrafficNoTimerAndAnInterstitialAfter60sThenEvery300s()
    {
        StartGame(3);
        Assert.True(Active("AI Traffic") && !Active("Timer"));
        // Counted from StartGame's return, the checks fall at 55, 61, 351 and 361 s: no ad request
        // by 55, one interstitial by 61, still one at 351, and two by 361.
        EngineHost.frameTime = 0.1f;
        Run(55);
        Assert.Empty(TapsellManager.instance.requests);
        Run(6);
        Assert.Equal(new[] { AdsManager.INTERSTITIAL_ZONE }, TapsellManager.instance.requests);
        Run(290);
        Assert.Single(TapsellManager.instance.requests);
        Run(10);
        Assert.Equal(2, TapsellManager.instance.requests.Count);
        Assert.False(State.gameEnded);
        NoErrors();
    }

    [Fact]
    public void NosBoostsIsSavedAndRefillsForGeoOrAnAd()
    {
        StartGame(3);
        State.NOSButton();
        Run(1);
        Assert.True(RCC_Camera.instance._playerCar.boostInput >= 2);
        Assert.True(Find<CanvasGroup>("NOS Effect").alpha > 0);
        State.nos = State.maxNos / 2;
        // A half-full tank must reach the saved prefs and the gauge as 0.5.
        Run(5.1f);
        Assert.Equal(0.5f, ObscuredPrefs.GetFloat(GameState.NOS_VALUE), 3);
        Assert.Equal(0.5f, Find<NOSViwer>("NOS").fill.fillAmount, 3);
        // The first geometry charge fills the tank and leaves no gems. With the tank empty again,
        // a geometry charge and an unwatched ad must both leave it at 0 and show the warnings.
        State.ChargeNOSWithGeometryBtn();
        Assert.Equal((float)State.maxNos, (float)State.nos);
        Assert.Equal(0, PlayerAssets.GetValue(PlayerAssets.GEM));
        State.nos = 0;
        State.ChargeNOSWithGeometryBtn();
        State.ChargeNosBtn();
        Run(0.1f);
        Assert.Equal(0, (float)State.nos);
        Assert.True(State.nogeo.GetBool("Show"));
        Assert.Equal("#FF0000FF", Hex(Find<Image>("NOS Color").color));
        Assert.Equal(1, Find<CanvasGroup>("NOS Pointer").alpha);
        TapsellManager.instance.nextAdWatched = true;
        State.ChargeNosBtn();
        Assert.Equal((float)State.maxNos, (float)State.nos);
        NoErrors();
    }

    [Fact]
    public void PauseStopsTimeAndGameAudioAndTheButtonsGoThroughTheLoader()
    {
        StartGame(3);
        AudioSource carAudio = RCC_Camera.instance._playerCar.GetComponentInChildren<AudioSource>();
        Assert.True(carAudio.isPlaying);
        State.PausGame();
        Run(0.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.False(carAudio.isPlaying);
        Assert.True(Active("Pause Dialog"));
        State.RunGame();
        Run(0.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.True(carAudio.isPlaying);
        Assert.False(Active("Pause Dialog"));
        // ResetBtn must load level 2 with a new GameState; GarageBtn must load level 1.
        GameState old = State;
        State.ResetBtn();
        Run(0.5f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotSame(old, State);
        State.GarageBtn();
        Run(0.5f);
        Assert.Equal(1, Application.loadedLevel);
        NoErrors();
    }

    [Fact]
    public void TheHudShowsTheCarAndTheRace()
    {
        // Against the 1280×800 base, this size gives the HUD scale 1920/1280 = 1.5 by 1080/800 =
        // 1.35.
        Screen.width = 1920;
        Screen.height = 1080;
        StartGame(0);
        RCC_CarControllerV3 car = RCC_Camera.instance._playerCar;
        car.speed = 215.4f;
        car.engineRPM = 3456.7f;
        car.currentGear = 3;
        // Read before the run, so the check below can see the material replaced.
        Material light = Find<MeshRenderer>("Police Lights").material;
        Run(0.3f);
        // 215.4 shows as 215, and 3456.7 rounds to 3457.
        Assert.Equal("215", Find<Text>("Speed").text);
        Assert.Equal("3457", Find<Text>("RPM").text);
        Assert.Equal("3", Find<Text>("Gear").text);
        Assert.Equal(0.5f, Find<CanvasGroup>("Speed Effect").alpha, 1);
        Assert.NotSame(light, Find<MeshRenderer>("Police Lights").material);
        Vector3 player = RCC_Camera.instance.playerCar.localPosition;
        // The map uses the x and z of the player's local position times 0.512: x 10, z -20 gives
        // (5.12, -10.24, 0).
        Assert.Equal(new Vector3(player.x, player.z, 0) * 0.512f, Find("Map Position").transform.localPosition);
        Assert.True(Find("Car Marker0").activeSelf);
        Assert.Equal(30, (Find("Checkpoint Marker").transform.localPosition - new Vector3(player.x, player.z) * -0.512f).magnitude, 3);
        Assert.False(Find<Image>("Destination Marker").enabled);
        Assert.Equal(RacingMaster.instance.selectedWay.waypoints[1].position, Find("dest Sign").transform.position);
        Assert.Equal(RacingMaster.instance.selectedWay.waypoints[2].position, Find("next Sign").transform.position);
        Assert.Equal(Camera.main.transform.rotation, Find("Compass").transform.rotation);
        Assert.Equal(90, Find("Upright").transform.eulerAngles.y, 3);
        Assert.Equal(Find("Map Position").transform.localPosition, Find("Follower").transform.localPosition);
        Assert.Equal(new Vector3(1.5f, 1.35f, 1), Find("HUD").transform.localScale);
        Assert.True(Find<UnityEngine.AI.NavMeshAgent>("NavMesh Agent").hasPath);
        NoErrors();
    }
}
