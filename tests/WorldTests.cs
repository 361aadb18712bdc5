/*
 * Plays the Forest world by sending mouse and axis input, then checks the player, enemies and
 * world systems through their fields, the scene objects and the log. A frame lasts a fiftieth of a
 * second here: the day clock gains 0.6 in 50 frames, and a 1.5 second attack repeats after about
 * 75. Turn, Walk and Hits wrap the typed commands. Each walk starts from where the new game places
 * the player, and the turn before it sets the direction. The rule tests at the end call components
 * directly or build one on a new object.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

// A world's jobs J23-J36, then the rules they rest on: enemy damage types, collision damage,
// PlayerSpawner's start set and ground, the day and night wrap and speeds, CalcTemperature.
public class WorldTests : GameTest
{
    /// <summary>
    /// Both are looked up again on every read, so they keep working after the player dies and
    /// respawns.
    /// </summary>
    Transform Player { get { return Get<Transform>("PlayerController"); } }
    DS_Player Stats { get { return Get<DS_Player>("PlayerController"); } }

    // turns the player by the mouse (sensitivity 6.5: 13.846154 is 90 degrees to the right)
    void Turn(float degrees)
    {
        // The R format keeps every float digit, and the invariant culture keeps the decimal point.
        // The axis is zeroed after one frame, so the turn happens once; -135 degrees sends about
        // -20.77.
        Run("axis Mouse X " + (degrees / 6.5f).ToString("R", CultureInfo.InvariantCulture), "frames 1", "axis Mouse X 0");
    }

    void Walk(int frames, string axis = "Vertical", int value = 1)
    {
        // The axis is held for the given number of frames and released afterwards, so distance
        // follows the frame count; a value of -1 moves the other way.
        Run("axis " + axis + " " + value, "frames " + frames, "axis " + axis + " 0");
    }

    // the player's losses of health, frame by frame
    List<(int frame, float loss)> Hits(int frames)
    {
        // Health is read before and after each single frame, so each entry holds the frame index
        // within this call and the exact loss; rises in health are ignored.
        var hits = new List<(int, float)>();
        for (int i = 0; i < frames; i++)
        {
            float before = Stats.health;
            Run("frames 1");
            if (Stats.health < before) hits.Add((i, before - Stats.health));
        }
        return hits;
    }

    /// <summary>
    /// Counts only clones, so drops already placed in the scene are left out.
    /// </summary>
    int Spawned() { return UnityEngine.Object.FindObjectsOfType<IS_ItemDrop>().Count(d => d.name.EndsWith("(Clone)")); }

    [Fact]
    public void J23_Death_ShowsTheMenuAndAnAd_RespawnRestoresThePlayer()
    {
        NewGame();
        // The assertions below expect inventory Slot3 to be empty after this and to be refilled by
        // the respawn.
        Run("send Hotbar Clicked_Select_04", "frames 1", "press ConsumeItem", "frames 2");   // eats the apple
        Walk(50);
        Run("press OpenInventory", "frames 1");
        Assert.Equal(-1, Get<IS_ItemPlace>("Slot3").itemID);
        Assert.True(Get<IS_FullInventory>("FullInventory").isOpened);

        // 150 is more than the full 100 health the respawn restores, so one hit kills; 30 frames
        // let the death screen and the ad appear.
        Run("send PlayerController ReceiveHit 150", "frames 30");
        Assert.True(Stats.isDead);
        Assert.True(Get<Transform>("DeathScreen").gameObject.activeInHierarchy);
        Assert.False(Get<IS_FullInventory>("FullInventory").isOpened);
        Assert.Contains(Log, l => l.StartsWith("[ads] AppLovin: showing"));
        // While the ad shows, the game stands paused at a time scale of 0.
        Assert.Equal(0f, Time.timeScale);

        Run("send Canvas_PlayerDeath Click_Respawn");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Get<Transform>("DeathScreen").gameObject.activeInHierarchy);
        Assert.False(Stats.isDead);
        // Respawn sets health, hunger and hydration back to 100 and refills the start items; after
        // 30 frames the player stands at the origin at height 1.
        Assert.Equal(new[] { 100f, 100f, 100f }, new[] { Stats.health, Stats.hunger, Stats.hydration });
        Assert.Equal(1, Get<IS_ItemPlace>("Slot3").itemID);
        Run("frames 30");
        Assert.InRange(Player.position.x, -0.1f, 0.1f);
        Assert.InRange(Player.position.z, -0.1f, 0.1f);
        Assert.Equal(1f, Player.position.y, 0.05f);   // standing on the ground

        // This second death is followed by a respawn one frame later, without the 30 frames of
        // waiting used above.
        Run("send PlayerController ReceiveHit 150", "frames 1", "send Canvas_PlayerDeath Click_Respawn", "frames 40");
        Assert.Equal(1f, Time.timeScale);   // a quick respawn cancels the ad's pause
    }

    [Fact]
    public void J24_Enemies_HitThePlayerByTheirDamageType_ShieldStops_WeaponsKill()
    {
        NewGame();
        Turn(-90);
        Walk(190);   // to the Zombie, west

        var zombie = Hits(160);
        Assert.True(zombie.Count >= 2);
        Assert.All(zombie, h => Assert.Equal(10f, h.loss));
        // 1.5 s at 50 frames a second is 75 frames, and the range allows one frame either way.
        Assert.InRange(zombie[1].frame - zombie[0].frame, 74, 76);   // attackSpeed 1.5 s

        AI_Character character = Get<AI_Character>("Zombie");
        // Hotbar slot 2 is selected before swinging, and 45 frames pass after each swing. One
        // swing leaves the Zombie at 65 health, and the third removes it from the scene and counts
        // one kill.
        Run("send Hotbar Clicked_Select_02", "frames 1", "send FirstPersonCharacter ClickedHit", "frames 45");
        Assert.Equal(65f, character.health);
        Run("send FirstPersonCharacter ClickedHit", "frames 45", "send FirstPersonCharacter ClickedHit", "frames 45");
        Assert.Equal(1, Get<GameStatistics>("GameStatistics").zombiesKilled);
        Assert.DoesNotContain(EngineHost.SceneObjects, o => o != null && o.name == "Zombie");

        Walk(75, "Horizontal", -1);   // to the Ghoul, south
        var ghoul = Hits(160);
        Assert.NotEmpty(ghoul);
        // The Ghoul's hits each take 5, against the Zombie's 10.
        Assert.All(ghoul, h => Assert.Equal(5f, h.loss));

        Walk(160, "Horizontal", 1);   // to the ShieldedZombie, north, up to its shield
        // The first child's collider is the reach. Its overlap with the player's collider puts the
        // player in range, so the empty hit list below comes from the shield, not from distance.
        Collider reach = Get<Transform>("ShieldedZombie").GetChild(0).GetComponent<Collider>();
        Assert.True(reach.bounds.Intersects(Get<Collider>("PlayerController").bounds));
        Assert.Empty(Hits(160));
    }

    [Fact]
    public void J25_DayAndNight_EaseLightFogAndMoon_AndTurnTheSun()
    {
        NewGame();
        WS_DayNightCycle cycle = Get<WS_DayNightCycle>("DayNightCycle");
        SunLightFix fix = Get<SunLightFix>("Sun");
        Transform sun = Get<Transform>("Sun");
        // Light, shadows and ambient are compared to three decimals; the fog colors are compared
        // by their printed text.
        void Lit(float intensity, float shadows, float ambient, Color fog)
        {
            Assert.Equal(intensity, fix.light.intensity, 0.001f);
            Assert.Equal(shadows, fix.light.shadowStrength, 0.001f);
            Assert.Equal(ambient, RenderSettings.ambientIntensity, 0.001f);
            Assert.Equal(fog.ToString(), RenderSettings.fogColor.ToString());
        }
        float time = cycle.currentTime;
        Run("frames 10");
        Assert.True(cycle.currentTime > time);
        Assert.False(fix.mesic.activeSelf);

        // Set just short of the night: ten frames later isNight holds and the moon object is on,
        // while the light is still between day and night; 50 more frames settle the night values.
        cycle.currentTime = 169.95f;
        Run("frames 10");
        Assert.True(cycle.isNight);
        Assert.True(fix.mesic.activeSelf);
        Assert.InRange(fix.light.intensity, 0.2f, 0.99f);   // easing
        Run("frames 50");
        Lit(0.1f, 1f, 0.09f, fix.nightFogColor);

        cycle.currentTime = 0f;   // morning
        // The angle between the sun's forward direction and the direction the current time gives
        // as a pitch about x; within 60 frames it must fall below half its starting value.
        float Off() { return Vector3.Angle(sun.forward, Quaternion.Euler(cycle.currentTime, 0f, 0f) * Vector3.forward); }
        float off = Off();
        Run("frames 60");
        Assert.True(Off() < off / 2f);   // the sun turns toward the time
        Assert.False(cycle.isNight);
        Assert.False(fix.mesic.activeSelf);
        // Day values: full intensity, half shadow strength, ambient 0.7 and the day fog.
        Lit(1f, 0.5f, 0.7f, fix.dayFogColor);
    }

    [Fact]
    public void J26_Temperature_TheCampfireWarmsReceivers_LessThroughAWall_ThermostatRegulates()
    {
        NewGame();
        WS_TemperatureReceiver player = Get<WS_TemperatureReceiver>("PlayerController");
        WS_TemperatureReceiver near = Get<WS_TemperatureReceiver>("Thermometer");
        WS_TemperatureReceiver behind = Get<WS_TemperatureReceiver>("ThermometerBehindWall");
        WS_SelfRegulatingReceiver thermostat = Get<WS_SelfRegulatingReceiver>("Thermostat");
        float warmth = player.currentTemperature;
        Turn(90);
        Walk(40);   // to the campfire
        Run("frames 50");
        Assert.True(player.currentTemperature > warmth + 1f);

        // Gains are taken above 20. Both thermometers stand equally far from the campfire, so the
        // wall must cut the gain behind it to less than half.
        float nearGain = near.currentTemperature - 20f, behindGain = behind.currentTemperature - 20f;
        Assert.True(behindGain > 0f);
        Assert.True(behindGain < nearGain / 2f);   // the same distance, but through the wall

        Assert.InRange(thermostat.currentTemperature, 6f, 17.9f);   // from 5 toward 18
        // Forced above the target, so the next 20 frames must pull it down toward 18 without
        // reaching it.
        thermostat.currentTemperature = 30f;
        Run("frames 20");
        Assert.InRange(thermostat.currentTemperature, 18.1f, 29f);
    }

    [Fact]
    public void J27_Spawner_SpawnsOnItsGroundByChanceAndTime_FasterAtNight()
    {
        NewGame();
        Turn(-135);
        Walk(100);   // south-west, within its active distance
        UniversalSpawner spawner = Get<UniversalSpawner>("ItemSpawner");
        // A chance of 0 with a try every frame must give no drop in 1000 frames.
        spawner.successfulSpawnChance = 0f;
        spawner.timeToSpawn = 0f;   // a try every frame
        Run("frames 1000");
        Assert.Equal(0, Spawned());

        WS_DayNightCycle cycle = Get<WS_DayNightCycle>("DayNightCycle");
        cycle.currentTime = 100f;   // day
        spawner.successfulSpawnChance = 100f;
        // Day, a chance of 100 and a 5 second timer: 5 s is 250 frames, so there is no drop by
        // frame 240 and one by 260.
        spawner.timeToSpawn = 5f;
        Run("frames 240");
        Assert.Equal(0, Spawned());
        Run("frames 20");
        Assert.Equal(1, Spawned());
        IS_ItemDrop drop = UnityEngine.Object.FindObjectsOfType<IS_ItemDrop>().First(d => d.name.EndsWith("(Clone)"));
        Assert.Contains(drop.name, new[] { "ItemDrop_Apple(Clone)", "ItemDrop_Stone(Clone)" });
        // The drop lies between -18 and -12 on x and z, inside the 6-wide area centred on -15 that
        // the gizmo test draws.
        Assert.InRange(drop.transform.position.x, -18f, -12f);
        Assert.InRange(drop.transform.position.z, -18f, -12f);

        // At night the wait is divided by four: 5 / 4 = 1.25 s, about 63 frames, so 70 frames add
        // the second drop.
        cycle.currentTime = 175f;   // night: four times faster
        Run("frames 70");
        Assert.Equal(2, Spawned());
    }

    [Fact]
    public void J28_Ladder_ClimbsUpAndDownAtTheSameSpeed()
    {
        NewGame();
        Turn(-45);
        // Holding forward for 200 frames reaches the ladder and climbs past height 3.
        Run("axis Vertical 1", "frames 200");   // north-west onto the ladder
        Assert.True(Get<MS_Ladder>("PlayerController").isClimbing);
        float y = Player.position.y;
        Assert.True(y > 3f);
        Run("frames 20");
        float up = Player.position.y - y;
        Run("axis Vertical -1", "frames 20");
        // The top was y + up, so down is how far 20 frames of backward input lowered the player;
        // equal speeds make it match up within 0.1.
        float down = y + up - Player.position.y;
        Assert.True(up > 1f);
        Assert.Equal(up, down, 0.1f);
        Vector3 before = Player.position;
        // Sideways input on the ladder moves along x only, and z must stay within 0.01.
        Run("axis Vertical 0", "axis Horizontal 1", "frames 20", "axis Horizontal 0");   // along the ladder
        Assert.True(Mathf.Abs(Player.position.x - before.x) > 0.3f);
        Assert.Equal(before.z, Player.position.z, 0.01f);
        Run("axis Vertical -1");
        // 150 frames of backward input bring the player down to the ground height of 1.
        Run("frames 150");
        Assert.Equal(1f, Player.position.y, 0.05f);
    }

    [Fact]
    public void J29_Ledge_HangMoveAlongPullUpAndFallAfterWalkingOff()
    {
        NewGame();
        Turn(180);
        Walk(100);   // south, to the LedgeWall
        // The jump at the wall grabs the ledge; 50 frames later the position is unchanged, so
        // hanging holds the player still.
        Run("press Jump", "frames 30");
        MS_LedgeGrab grab = Get<MS_LedgeGrab>("PlayerController");
        Assert.True(grab.isHanging);
        Vector3 hang = Player.position;
        Run("frames 50");
        Assert.Equal(hang, Player.position);   // no falling
        Assert.True(hang.y > 1.2f);

        Walk(50, "Horizontal");
        // 50 frames of sideways input move exactly 1 along x while height and depth stay fixed.
        Assert.Equal(1f, Mathf.Abs(Player.position.x - hang.x), 0.05f);
        Assert.Equal(hang.y, Player.position.y, 0.001f);
        Assert.Equal(hang.z, Player.position.z, 0.001f);

        // One frame of forward input pulls the player up, and 70 frames let the climb finish.
        Walk(1);
        Run("frames 70");
        Assert.False(grab.isHanging);
        Assert.True(Get<CharacterController>("PlayerController").isGrounded);
        Assert.Equal(4f, Player.position.y, 0.05f);   // on top of the wall, 3 high

        // Walking on past the far edge drops the player back to the ground height of 1.
        Walk(60);
        Run("frames 30");
        Assert.Equal(1f, Player.position.y, 0.05f);
    }

    [Fact]
    public void J30_WaterHydrates_SandSlowsAndHurtsUntilLeft()
    {
        NewGame();
        // Hydration starts at 20, so reaching 70 shows a gain of 50, and 50 more frames in the
        // water leave it there.
        Stats.hydration = 20f;
        Turn(45);
        Walk(140);   // into the Water, north-east
        Run("frames 50");
        Assert.Equal(70f, Stats.hydration, 0.5f);   // once, on entering

        Turn(180);
        Walk(140);
        Turn(-90);
        // Turn(180) heads back south-west along the same path, and Turn(-90) then points
        // south-east.
        Walk(140);   // into the Sand, south-east
        FirstPersonController fpc = Get<FirstPersonController>("PlayerController");
        Run("frames 20");
        // The sand slows the walk from 4 to 1 within 100 frames; health holds at 100 for those
        // frames and drops by 10 over the next 100.
        Assert.Equal(4f, fpc.m_WalkSpeed);
        Run("frames 80");
        Assert.Equal(1f, fpc.m_WalkSpeed);
        Assert.Equal(100f, Stats.health);
        Run("frames 100");
        Assert.Equal(90f, Stats.health);

        Turn(180);
        Walk(50);   // out
        // Leaving restores speed 4 at once and stops the damage, so health stays the same over 100
        // frames.
        Assert.Equal(4f, fpc.m_WalkSpeed);
        float health = Stats.health;
        Run("frames 100");
        Assert.Equal(health, Stats.health);
    }

    [Fact]
    public void J31_SlowMotion_TogglesTheTimeScale()
    {
        NewGame();
        Run("press SlowMotion", "frames 1");
        // Each press flips between half speed and normal.
        Assert.Equal(0.5f, Time.timeScale);
        Run("press SlowMotion", "frames 1");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J32_Compass_TurnsWithThePlayer()
    {
        NewGame();
        Transform arrow = Get<Transform>("CompassArrow");
        Turn(90);
        Run("frames 1");
        Assert.Equal(90f, arrow.eulerAngles.y, 0.5f);
        Turn(-135);
        Run("frames 1");
        // The second turn leaves the player at -45 degrees, which eulerAngles reports in the 0 to
        // 360 range as 315.
        Assert.Equal(315f, arrow.eulerAngles.y, 0.5f);
    }

    [Fact]
    public void J33_Screenshot_EachSpaceWritesTheNextFile()
    {
        NewGame();
        // Each press writes the next numbered file in the persistent data path, starting at 1.
        Run("press space", "frames 1", "press space", "frames 1");
        Assert.True(File.Exists(Path.Combine(EngineHost.PersistentDataPath, "screen1.png")));
        Assert.True(File.Exists(Path.Combine(EngineHost.PersistentDataPath, "screen2.png")));
    }

    [Fact]
    public void J34_Ads_RotateThroughTheThreeNetworks()
    {
        NewGame();   // the start's ad
        // "ad" holds the index of the next network. After the start's Unity Ads it is 1, and the
        // loop's three menu ads show AppLovin, Chartboost and Unity Ads while it goes 2, 0, 1.
        Assert.Equal(1, PlayerPrefs.GetInt("ad"));
        foreach (int i in new[] { 2, 0, 1 })
        {
            Run("press Open_Close_InGameMenu", "frames 30");   // an ad with pause
            Assert.Equal(i, PlayerPrefs.GetInt("ad"));
            Run("press Open_Close_InGameMenu", "frames 1");
        }
        // Splitting at the colon keeps only the network tag of each showing line.
        string[] shown = Log.Where(l => l.StartsWith("[ads]") && l.Contains("showing")).Select(l => l.Split(':')[0]).ToArray();
        Assert.Equal(new[] { "[ads] Unity Ads", "[ads] AppLovin", "[ads] Chartboost", "[ads] Unity Ads" }, shown);
    }

    [Fact]
    public void J35_Interactable_PointerAndNearPlayerCallItsHooks()
    {
        NewGame();
        // With the pointer at 100,100, off the sign, none of these presses may log a Sign line.
        Run("mouse 100 100", "frames 1", "press Fire1", "frames 1", "press Interact", "frames 1");
        Run("mouse 400 300", "frames 1");   // on the sign through its camera
        Assert.True(Get<SignInteractable>("Sign").mousePointing);
        // Pointing alone sets mousePointing but logs nothing; a hook runs only on a press.
        Assert.DoesNotContain(Log, l => l.StartsWith("Sign:"));

        Turn(45);
        Run("send PlayerController ClickedDownSprint");
        // Sprinting, 215 frames reach the sign; Fire1, Fire2 and Interact pressed there must log
        // the three hooks in that order.
        Walk(215);   // run north-east to the sign
        Assert.True(Get<SignInteractable>("Sign").playerIsNear);
        Run("press Fire1", "frames 1", "press Fire2", "frames 1", "press Interact", "frames 1");
        Assert.Equal(new[] { "Sign: Fire1 on the sign", "Sign: Fire2 on the sign", "Sign: Interact near the sign" },
            Log.Where(l => l.StartsWith("Sign:")));
    }

    [Fact]
    public void J36_Gizmos_DrawBothSpawnAreasAndTheActiveDistance()
    {
        NewGame();
        // The log is cleared so the assertion compares exactly the lines the gizmo pass writes, in
        // order.
        Log.Clear();
        Run("gizmos");
        // A filled and a wire mesh for each spawn area: the small green one at height 3 above the
        // origin, and the yellow 6 by 6 one at -15, 5, -15. Then comes a red sphere of scale 15
        // around the latter for the active distance.
        Assert.Equal(new[] {
            "Mesh color RGBA(0.000, 1.000, 0.000, 0.300) at (0.0, 3.0, 0.0) scale (0.2, 1.0, 0.2)",
            "WireMesh color RGBA(0.000, 1.000, 0.000, 1.000) at (0.0, 3.0, 0.0) scale (0.2, 1.0, 0.2)",
            "Mesh color RGBA(1.000, 1.000, 0.000, 0.300) at (-15.0, 5.0, -15.0) scale (6.0, 1.0, 6.0)",
            "WireMesh color RGBA(1.000, 0.920, 0.016, 1.000) at (-15.0, 5.0, -15.0) scale (6.0, 1.0, 6.0)",
            "Sphere color RGBA(1.000, 0.000, 0.000, 0.100) at (-15.0, 5.0, -15.0) scale (15.0, 15.0, 15.0)" }, Log);
    }

    // the rules

    [Fact]
    public void CollisionDamage_SpeedOverFiveTimesTheOthersMass_OrOwnMassOnStaticGround()
    {
        NewGame();
        DS_DamageReceiver dummy = Get<DS_DamageReceiver>("Dummy"), crate = Get<DS_DamageReceiver>("FallingCrate");
        Rigidbody body = Get<Rigidbody>("FallingCrate");
        dummy.fallDamageMultiply = 0.5f;
        float speed = 0f;
        // The loop stops on the first frame the dummy's health changes, so speed holds the crate's
        // speed from the frame before, within at most 200 frames.
        for (int i = 0; i < 200 && dummy.health == 100f; i++)
        {
            speed = body.velocity.magnitude;
            Run("frames 1");
        }
        // the dummy has no rigidbody: it counts the crate's mass (2) times its fallDamageMultiply;
        // the crate hit something without one: its own mass times fallDamageMultiplyItselfMass (1)
        float over = speed - 5f;
        // Only speed above 5 counts: at 12, the excess 7 costs the dummy 7 * 2 * 0.5 = 7 and the
        // crate 7 * 2 = 14. The tolerances cover the speed being sampled a frame early.
        Assert.Equal(100f - over * 2f * 0.5f, dummy.health, 0.5f);
        Assert.Equal(100f - over * 2f, crate.health, 1f);
    }

    [Fact]
    public void PlayerSpawner_FillsAtMost37Slots_EmptiesTheRest_RefusesWithoutGround()
    {
        NewGame();
        PlayerSpawner spawner = Get<PlayerSpawner>("PlayerSpawner");
        List<IS_ItemPlace> slots = Get<IS_ItemsStorage>("InventoryStorage").itemPlaces;
        int[] Ids() { return slots.Select(s => s.itemID).ToArray(); }

        // Forty ids cycling through 0 to 13 are given, but only the first 37 land, one per slot.
        spawner.startItemsSets = new List<unitStartItems> { new unitStartItems { startItems = Enumerable.Range(0, 40).Select(i => i % 14).ToList() } };
        Assert.True(spawner.Spawn());
        Assert.Equal(Enumerable.Range(0, 37).Select(i => i % 14), Ids());

        spawner.startItemsSets[0].startItems = new List<int> { 9, 10 };
        Assert.True(spawner.Spawn());
        // A shorter set fills from the first slot and sets every slot after it to -1.
        Assert.Equal(new[] { 9, 10 }.Concat(Enumerable.Repeat(-1, 35)), Ids());

        Stats.health = 40f;
        Vector3 at = Player.position;
        spawner.startItemsSets[0].startItems = new List<int> { 1 };
        // Moved off the ground, Spawn returns false and leaves health, position and slots as they
        // were.
        spawner.transform.position = new Vector3(500f, 3f, 500f);   // off the ground
        Assert.False(spawner.Spawn());
        Assert.Equal(40f, Stats.health);
        Assert.Equal(at, Player.position);
        Assert.Equal(new[] { 9, 10 }.Concat(Enumerable.Repeat(-1, 35)), Ids());
    }

    [Fact]
    public void DayNight_WrapsPast180_RunsAt06ByDayAnd1ByNight()
    {
        // the component on an object of its own with a sun, run by the host's loop
        WS_DayNightCycle cycle = new GameObject("Cycle").AddComponent<WS_DayNightCycle>();
        cycle.sun = new GameObject("Sun");
        cycle.dayStartTime = 0f;
        cycle.dayEndTime = 170f;
        cycle.currentTime = 100f;
        // Inside the day range, time runs at 0.6 per second, so 50 frames, one second, add 0.6.
        Run("frames 50");
        Assert.Equal(100.6f, cycle.currentTime, 0.02f);
        // -100 lies outside 0 to 170, so it runs at the night speed and 50 frames add 1.
        cycle.currentTime = -100f;
        Run("frames 50");
        Assert.Equal(-99f, cycle.currentTime, 0.03f);
        // Two night frames add about 0.02 and pass 180, so the value continues from the negative
        // end near -179.98.
        cycle.currentTime = 179.99f;
        Run("frames 2");
        Assert.Equal(-179.98f, cycle.currentTime, 0.01f);
    }

    [Fact]
    public void CalcTemperature_OnlyAHotterSourceInReach_FallingWithDistance()
    {
        NewGame();
        WS_TemperatureGlobalHandler handler = Get<WS_TemperatureGlobalHandler>("TemperatureHandler");
        // a gap of 50 reaches 5: at 2 it gives (1 - 2/5) * 50 * 0.0001 * 10
        Assert.Equal(0.03f, handler.CalcTemperature(100f, 2f, 10f, 50f), 5);
        // At distance 4 a fifth of the reach remains: (1 - 4/5) * 50 * 0.0001 * 10 = 0.01.
        Assert.Equal(0.01f, handler.CalcTemperature(100f, 4f, 10f, 50f), 5);
        // A distance of 6 lies beyond the reach of 5, so it gives nothing.
        Assert.Equal(0f, handler.CalcTemperature(100f, 6f, 10f, 50f));
        // A source at 50 leaves no gap to the receiver at 50, and the cooler source at 20 below
        // also gives nothing.
        Assert.Equal(0f, handler.CalcTemperature(50f, 1f, 10f, 50f));
        Assert.Equal(0f, handler.CalcTemperature(20f, 1f, 10f, 50f));
    }
}
