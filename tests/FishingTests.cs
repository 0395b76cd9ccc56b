/*
 * Plays the ice-fishing loop through typed commands. Baited loads the level, walks onto the ice,
 * starts fishing, baits the hook and lowers the line; Jig then moves the mouse's Y axis up and
 * down until MouseLook reports a bite. The tests read, and sometimes set, MouseLook's public
 * fields, such as the bite timer, the depth band and the strike threshold, to force one branch at
 * a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Ice fishing, from the hole to the fish.</summary>
public class FishingTests : GameTest
{
    /// <summary>
    /// Set again by each Baited call and read by Jig and the tests. Test parallelization is off for
    /// the assembly, so no two tests use it at once.
    /// </summary>
    static MouseLook ml;

    /// <summary>On the ice, a hole drilled, the bait on the hook and the line lowered three steps.</summary>
    static void Baited(string bait = "btnHookKukur")
    {
        Level();
        ml = Find<MouseLook>();
        Run("hold w 4");
        Assert.Equal("ice", Find<Player>().surface);
        Assert.True(Go("btnFishing").activeSelf);
        Run("click btnFishing");
        Assert.Equal("New Animation", Go("Main Camera").GetComponent<Animation>().clip);
        // The 2.1 s wait follows the drilling animation; then the hook menu, the bait and three
        // reel-down clicks.
        Run("wait 2.1", "click btnHook", "click " + bait, "click btnReelDown", "click btnReelDown", "click btnReelDown");
    }

    /// <summary>Swings the rod a frame at a time, stopping at a bite so that no jerk follows it.</summary>
    static void Jig(int swings)
    {
        // Each swing is four 0.02 s frames, two at +8 and two at −8, so JigUntilBite's 300 swings
        // allow up to 1200 frames.
        for (int i = 0; i < swings * 4 && !ml.isNibble; i++) Run(i % 4 < 2 ? "axis Mouse Y 8 0.02" : "axis Mouse Y -8 0.02");
    }

    static void JigUntilBite()
    {
        Jig(300);
        Assert.True(ml.isNibble);
    }

    [Fact]
    public void AFishIsCaughtFromTheHoleByTypedCommands()
    {
        Baited();
        Assert.Equal(19, Global.OparishCnt);
        Assert.Equal(1, ml.FishType);
        Assert.True(Go("btnReelUp").activeSelf);
        Assert.Equal(ml.curdeep, Go("deepball").transform.position.y);
        JigUntilBite();
        Assert.StartsWith("NEWbobber", Go("Udochka").GetComponent<Animation>().clip);
        // An upward jerk after the bite sets the hook, and three reel-up clicks then land the
        // fish.
        Run("axis Mouse Y 8 0.04");
        Assert.Equal("You got it hooked! Hurry up, wind in the reel! ", Text("wnd0_txt"));
        Run("click btnReelUp", "click btnReelUp", "click btnReelUp");
        Assert.True(Go("Ersh").activeSelf);
        Assert.Equal("ersh", Go("Ersh").GetComponent<Animation>().clip);
        // The catch adds between 0.05 and 0.2 meat, and hook drops to 0, so the bait is spent.
        Assert.InRange(Global.MEAT, 0.05f, 0.2f);
        Assert.Equal("Well Done! You caught this fish! ", Text("wnd0_txt"));
        Assert.Equal(0, ml.hook);
        Run("wait 2.1");
        Assert.True(Go("empty_hook").activeSelf);
        Assert.Equal(1.1f, ml.gr, 3);

        // Pressing btnFishing again leaves fishing: the fish goes, and walking, input and the
        // CharacterController come back.
        Run("click btnFishing");
        Assert.Null(Go("Ersh"));
        Assert.True(ml.isWalking);
        Assert.True(Find<FPSInputControllerMobile>().enabled);
        Assert.True(Go("Player").GetComponent<CharacterController>().enabled);
    }

    [Fact]
    public void BaitMenuShowsStocksDisablesEmptyOnesAndPicksTheFish()
    {
        Global.MalekCnt = 0;
        Baited("btnHookMot");
        Assert.Equal(2, ml.FishType);
        Assert.Equal(49, Global.MotilCnt);
        Global.MalekCnt = 0;
        // Four reel-up clicks bring the line up. After 0.6 s the bait menu opens, showing MalekCnt
        // as 0 with its button disabled.
        Run("click btnReelUp", "click btnReelUp", "click btnReelUp", "click btnReelUp", "wait 0.6", "click btnHook");
        Assert.Equal("0", Text("fishcnt"));
        Assert.False(Go("btnHookF").GetComponent<Button>().interactable);
        Assert.True(Go("btnHookMor").GetComponent<Button>().interactable);
        Global.MalekCnt = 10;
        // Closing and reopening the menu reads the stock again, so setting MalekCnt to 10 makes
        // btnHookF usable.
        Run("click btnHook", "click btnHook");
        Assert.True(Go("btnHookF").GetComponent<Button>().interactable);
        Run("click btnHookMor");
        Assert.Contains(ml.FishType, new[] { 1, 4 });
    }

    [Fact]
    public void ReelingStepsATenthOfTheDepthAndTheBoxClosesWhenTheLineMoves()
    {
        Baited();
        float deep = ml.curdeep;
        // One click lowers curdeep by 0.046, and deepball2's anchor tracks it at curdeep + 0.17.
        Run("click btnReelDown");
        Assert.Equal(deep - 0.046f, ml.curdeep, 4);
        Assert.Equal(ml.curdeep + 0.17f, Go("deepball2").GetComponent<RectTransform>().anchorMin.y, 4);
        Run("click btnBox");
        Assert.True(Go("rod1").GetComponent<GUITexture>().enabled);
        // Moving the line closes the box: reeling up hides rod1 and puts the depth back.
        Run("click btnReelUp");
        Assert.Equal(deep, ml.curdeep, 4);
        Assert.False(Go("rod1").GetComponent<GUITexture>().enabled);
    }

    [Fact]
    public void JigSwingsCountOnlyWhenTheRodReversesPastItsTarget()
    {
        Baited();
        Run("wait 0.6");
        float before = ml.RodUp;
        // A slow push of 1 over 0.2 s leaves RodUp unchanged. Full up puts the rod at −3, a
        // down-then-up reversal adds 3 to RodUp, and a push of −30 takes the rod to −3.9.
        Run("axis Mouse Y 1 0.2");
        Assert.Equal(before, ml.RodUp);
        Run("axis Mouse Y 8 0.1");
        Assert.Equal(-3f, Go("Udochka").transform.position.y);
        Run("axis Mouse Y -8 0.1", "axis Mouse Y 8 0.1");
        Assert.Equal(before + 3, ml.RodUp);
        Run("axis Mouse Y -30 0.1");
        Assert.Equal(-3.9f, Go("Udochka").transform.position.y, 4);
    }

    [Fact]
    public void TheBiteComesOnlyInTheSecondAfterTheWaitAndInsideTheDepthBand()
    {
        Baited();
        Jig(10);
        Assert.True(ml.RodUp > ml.RodUpNeed);
        // Time.time − NibbleTime becomes T + 1.5, past the second after T, so no bite comes and
        // the timer restarts from about now.
        ml.NibbleTime = Time.time - ml.T - 1.5f;
        Run("wait 0.04");
        Assert.False(ml.isNibble);
        Assert.True(ml.NibbleTime > Time.time - 0.1f);
        float deep2 = ml.deep2;
        // Now the wait of T + 0.5 falls inside the window, but deep2 just above curdeep puts the
        // line outside the band; restoring deep2 lets the bite come.
        ml.deep2 = ml.curdeep - 0.01f;
        ml.NibbleTime = Time.time - ml.T - 0.5f;
        Run("wait 0.04");
        Assert.False(ml.isNibble);
        ml.deep2 = deep2;
        Run("wait 0.04");
        Assert.True(ml.isNibble);
    }

    [Fact]
    public void ATooWeakOrTooSlowStrikeMissesAndAdaptsTheTiming()
    {
        Baited();
        JigUntilBite();
        float window = ml.CatchTime1, need = ml.MouseYNeed;
        // Not striking for over 3 s misses the fish and widens CatchTime1 by a factor of 1.3.
        Run("wait 1", "wait 2.1");
        Assert.False(ml.isNibble);
        Assert.Equal(window * 1.3f, ml.CatchTime1, 4);
        Assert.Equal("Aaah .... Too slow at setting the hook!", Text("wnd0_txt"));

        // Baits the hook directly, without the menu, for a second bite.
        ml.hook = 4; ml.FishType = 1;
        JigUntilBite();
        // A strike peaking at 0.12 moves MouseYNeed halfway toward it: a need of 0.3 becomes 0.3 −
        // 0.18 / 2 = 0.21.
        ml.maxmousey = 0.12f;
        Run("wait 1.2");
        Assert.Equal(need - (need - 0.12f) / 2, ml.MouseYNeed, 4);
    }

    [Fact]
    public void LandingTooSlowLosesTheFishAndLoosensTheLimit()
    {
        Baited();
        JigUntilBite();
        // Reeling once, striking, and then waiting 3.1 s before the last two clicks lets the fish
        // escape, and no meat is added.
        Run("click btnReelUp", "axis Mouse Y 8 0.04", "wait 3.1", "click btnReelUp", "click btnReelUp");
        Assert.Null(Go("Ersh"));
        Assert.Equal(0, Global.MEAT);
        Assert.Equal("It got away ... you should have winded the reel faster ... ", Text("wnd0_txt"));
    }

    [Fact]
    public void DrillingBesideAnExistingHoleMovesToItAndZDrillsToo()
    {
        Level();
        ml = Find<MouseLook>();
        // Next to the hole at (36, 14), fishing keeps the hook shown and puts the camera 2.8 units
        // from that hole across the ground.
        Go("Player").transform.position = new Vector3(34, 2, 12);
        Run("wait 0.1", "click btnFishing");
        Assert.True(ml.isHookShow);
        Assert.False(ml.isWalking);
        Vector3 cam = Go("Main Camera").transform.position;
        Assert.Equal(2.8f, Vector3.Distance(new Vector3(cam.x, 0, cam.z), new Vector3(36, 0, 14)), 2);

        Level();
        // z starts drilling as btnFishing does, with the player standing at y 5.8 on the ice.
        Run("hold w 4", "press z");
        Assert.Equal("New Animation", Go("Main Camera").GetComponent<Animation>().clip);
        Assert.Equal(5.8f, Go("Player").transform.position.y, 3);
    }
}
