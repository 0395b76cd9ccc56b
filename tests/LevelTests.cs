/*
 * Drives the in-level game through the GameTest helpers and checks what can be observed: the
 * starting stock, the 140-unit ground tiles that are relaid as the player moves, the object window
 * that spawns and removes decor and animals, the per-second survival loop, death, bait refill and
 * the first-start graphics measurement. Each test builds the scene with Level or Load, writes
 * Global fields, moves the player with Teleport and lets time pass with Run waits before
 * asserting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Level start, world streaming, survival loop, death and bait refill, graphics auto-tune.</summary>
public class LevelTests : GameTest
{
    static GameObject Player { get { return Go("Player"); } }

    /// <summary>
    /// Places the player 2 units up at x and z, then waits; the invariant culture keeps the dot, so
    /// 0.04 is sent as "0.04" even where the locale writes "0,04".
    /// </summary>
    static void Teleport(float x, float z, float seconds = 0.04f)
    {
        Player.transform.position = new Vector3(x, 2, z);
        Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    [Fact]
    public void AFreshRunSetsTheStockLaysTheTilesAndSpawnsTheLocation()
    {
        Global.diff = 1;
        Level();
        Assert.Equal(new[] { 100f, 100f, 100f, 0f }, new[] { Global.HUNGRY, Global.COLD, Global.HEALTH, Global.MEAT });
        Assert.Equal(new[] { 40, 10, 20 }, new[] { Global.TREE, Global.BULLET, Global.CLIP });
        Assert.Equal(new[] { 20, 50, 10, 30 }, new[] { Global.OparishCnt, Global.MotilCnt, Global.MalekCnt, Global.MormishCnt });
        Assert.Equal(new Vector3(0, 2, 0), Player.transform.position);
        Vector3 p = Go("Plane").transform.position;
        // Tiles sit 140 units apart: Plane2 is one step east of Plane, and Plane9 is one step east
        // and one south.
        Assert.Equal(new Vector3(-72, -17, -66), p);
        Assert.Equal(p + new Vector3(140, 0, 0), Go("Plane2").transform.position);
        Assert.Equal(p + new Vector3(140, 0, -140), Go("Plane9").transform.position);
        Assert.Equal("enemy_par", Go("BOAR(Clone)").tag);
        Assert.Equal("enemy_rep", Go("STAG(Clone)").tag);
        Assert.Equal("Untagged", Go("FOX(Clone)").tag);
        Run("wait 0.5");
        Assert.Equal(-1000, Go("FOX(Clone)").transform.position.y);
        var animals = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.NotEmpty(animals);
        Assert.All(animals, a => Assert.StartsWith("BOAR(Clone)", a.name));
        Assert.InRange(GameObject.FindGameObjectsWithTag("decor").Length, 1, 2);
        Assert.True(Go("house").activeSelf);
    }

    [Fact]
    public void EachLocationTagsItsAnimalKindsAndDensityFollowsGraf()
    {
        // par[level - 1] is the only kind expected to carry enemy_par in that location, so level 3
        // expects FOX alone.
        string[] kinds = { "BEAR", "BOAR", "FOX", "RABBIT", "STAG", "STANDARD_WOLF" };
        string[] par = { "BOAR", "RABBIT", "FOX", "STANDARD_WOLF", "STAG", "BEAR" };
        Level(graf: 5);
        var lv = Find<levels>();
        for (int level = 1; level <= 6; level++)
        {
            Global.level = level;
            lv.LevelReset();
            lv.LoadLevel();
            Assert.Equal(new[] { par[level - 1] }, kinds.Where(k => Go(k + "(Clone)").tag == "enemy_par"));
        }
        Assert.Equal(20, Find<GameSpace4>().k);
        Assert.True(GameObject.FindGameObjectsWithTag("decor").Length > 10);
        foreach (int diff in new[] { 0, 2 })
        {
            Global.diff = diff;
            // Only CLIP is checked after ResetVar: diff 0 gives 30 and diff 2 gives 10, against 20
            // for diff 1 in the first test.
            lv.ResetVar();
            Assert.Equal(diff == 0 ? 30 : 10, Global.CLIP);
        }
    }

    [Fact]
    public void WalkingToTheWindowEdgeSpawnsAheadAndRemovesBehind()
    {
        Level(graf: 4);
        // A decor tree 180 units west must be gone once the player reaches x 45, and new decor or
        // animals must appear beyond x 190.
        var far = Object.Instantiate(Resources.Load("Prefabs/Env/TREE1"), new Vector3(-180, 0, 0), Quaternion.identity) as GameObject;
        far.tag = "decor";
        Teleport(45, 0);
        Assert.True(far == null);
        Assert.Contains(GameObject.FindGameObjectsWithTag("decor").Concat(GameObject.FindGameObjectsWithTag("Enemy")), o => o.transform.position.x > 190);
        Assert.InRange(GameObject.FindGameObjectsWithTag("enemy_par").Length, 1, 2);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("enemy_par").Length + GameObject.FindGameObjectsWithTag("enemy_rep").Length);

        Level(graf: 4);
        var inside = Object.Instantiate(Resources.Load("Prefabs/Env/TREE1"), new Vector3(0, 0, -120), Quaternion.identity) as GameObject;
        inside.tag = "decor";
        Teleport(0, 45);
        Assert.True(inside != null);
    }

    [Fact]
    public void SteppingOnAnotherTileRelaysTheTilesAndTheHelicopterShowsPastTheRoute()
    {
        Global.gamelenght = 1;
        Level();
        // Three steps west: on the western tile the layout shifts one 140-unit step, so Plane
        // moves from x -72 to -212 and Plane6 lands one step further west at -352.
        Teleport(-100, 0);
        Teleport(-215, 0);
        Teleport(-207, 0);
        Assert.Equal(new Vector3(-212, -17, -66), Go("Plane").transform.position);
        Assert.Equal(new Vector3(-352, -17, -66), Go("Plane6").transform.position);

        Level();
        GameObject east = Go("Plane2");
        Teleport(100, 0);
        Assert.Equal("Plane", east.name);
        Assert.Equal(east.transform.position + new Vector3(140, 0, 0), Go("Plane2").transform.position);
        Assert.True(Go("house").activeSelf);

        // x runs 240, 380 … 2060, fourteen one-tile steps, taking the player past x 1900, where
        // the helicopter is expected to show south of the route.
        for (int x = 240; x <= 2140; x += 140) Teleport(x, 0);
        GameObject helic = Engine.objects.First(o => o.name == "helic");
        Assert.True(helic.activeInHierarchy);
        Assert.True(helic.transform.position.z < 0 && helic.transform.position.x > 1900);
    }

    [Fact]
    public void EachGameSecondTheClockRunsAndHungerAndColdFallByDifficulty()
    {
        // At diff 2, 3.1 seconds move the clock to 08:03, drop hunger by 1 per second to 97 and
        // cold by 0.8 per second to 97.6; health equals hunger, the lower value here.
        Global.diff = 2;
        Level();
        Run("wait 3.1");
        Assert.Equal("08:03", Text("time_v"));
        Assert.Equal(97f, Global.HUNGRY, 3);
        Assert.Equal(97.6f, Global.COLD, 3);
        Assert.Equal(Global.HUNGRY, Global.HEALTH);
        Assert.Equal(0.97f, Go("HScrollbar").GetComponent<Scrollbar>().size, 2);
        Assert.Equal("40", Text("wood_txt"));
        Assert.Equal("1", Text("BulletTxt2"));

        Find<MouseLook>().isWalking = false;
        Run("wait 3");
        Assert.Equal(96f, Global.HUNGRY, 3);

        // Meat refills hunger at once: from 96, the four points cost 0.04 meat, leaving 1.96.
        Global.MEAT = 2;
        Run("wait 0.1");
        Assert.Equal(100f, Global.HUNGRY);
        Assert.Equal(1.96f, Global.MEAT, 3);
        Global.HUNGRY = 60;
        Global.MEAT = 3;
        Run("wait 0.1");
        Assert.Equal(1f, Global.MEAT, 2);
    }

    [Fact]
    public void UnderTheRoofTimeRunsThreeTimesFasterAndColdRecovers()
    {
        Level();
        // The three-second wait is spent under the roof: cold is expected to rise from 50 to 52,
        // the clock to reach 6 seconds, and health to equal cold.
        Global.COLD = 50;
        Teleport(-20, -5, 3);
        Assert.True(Find<Player>().isHome);
        Assert.Equal(52f, Global.COLD);
        Assert.Equal(6f, Global.GTIME_SEC, 0);
        Assert.Equal(Global.COLD, Global.HEALTH);
    }

    [Fact]
    public void IceShowsTheFishingButtonAndTerrainHidesIt()
    {
        Level();
        Teleport(30, 8);
        Assert.Equal("ice", Find<Player>().surface);
        Assert.True(Go("btnFishing").activeSelf);
        Assert.True(Go("fish_gui").activeSelf);
        Teleport(0, 0);
        Assert.Null(Go("btnFishing"));
        Assert.Null(Go("fish_gui"));
    }

    [Fact]
    public void AtZeroHealthTheRunEndsWithTheDeathWindow()
    {
        Level();
        // The gun is drawn first so its removal can be checked; hunger 0.05 reaches zero within
        // 1.1 seconds and ends the run.
        Run("wait 1.1", "click btnGun");
        Global.HUNGRY = 0.05f;
        Run("wait 1.1");
        Assert.False(Global.isPlaying);
        Assert.Equal("You're dead", Text("wnd1_txt"));
        Assert.Equal("Repeat", Text("oText2"));
        Assert.Null(Go("gun1"));
        Assert.False(Find<FPSInputControllerMobile>().enabled);
    }

    [Fact]
    public void BaitRefillsByTheClockAndFullyWhenEndless()
    {
        Level();
        // Worked case: at hour 30 of day 2 with 30 minutes on the clock, one frame later Oparish
        // goes from 5 to 6, Motil stays at 50, Mormish goes from 3 to 8 and Malek from 1 to 3.
        Global.OparishCnt = 5; Global.MotilCnt = 50; Global.MormishCnt = 3; Global.MalekCnt = 1;
        Global.GTIME_HOUR = 30; Global.GTIME_DAY = 2;
        Global.GTIME_SEC = 30 * 60;
        Run("wait 0.04");
        Assert.Equal(new[] { 6, 50, 8, 3 }, new[] { Global.OparishCnt, Global.MotilCnt, Global.MormishCnt, Global.MalekCnt });
        // With ENDLESS_BAIT every count returns to the first test's starting stock, which is 20,
        // 50, 30 and 10 in this order.
        Global.ENDLESS_BAIT = 1;
        Global.GTIME_SEC = 40 * 60;
        Run("wait 1.1");
        Assert.Equal(new[] { 20, 50, 30, 10 }, new[] { Global.OparishCnt, Global.MotilCnt, Global.MormishCnt, Global.MalekCnt });
    }

    [Fact]
    public void TheFirstStartMeasuresTheFrameRateOnceAndRebuilds()
    {
        // GameSpace4.s starts at 5; after about five seconds of measuring, GRAF1 becomes 4,
        // isgraf0 records that the measurement ran, and s becomes 15 with the decor rebuilt.
        PlayerPrefs.SetInt("LANGUAGE", 2);
        Load("18-11");
        Assert.Equal(5, Find<GameSpace4>().s);
        Run("wait 5.1");
        Assert.Equal(4, Global.GRAF1);
        Assert.Equal(1, PlayerPrefs.GetInt("isgraf0"));
        Assert.Equal(15, Find<GameSpace4>().s);
        Assert.True(GameObject.FindGameObjectsWithTag("decor").Length > 10);
    }
}
