/*
 * Checks the player's actions in the level scene end to end. Each test loads the level through
 * GameTest, drives it with typed commands such as wait, hold, click and press, and asserts on the
 * scene's objects, texts, sprites and Global values. Go returning null is how the tests check that
 * an object was destroyed or never made.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Weapons, build mode, door, trees and rescue, windows and Escape, map.</summary>
public class ActionsTests : GameTest
{
    [Fact]
    public void TheGunComesOutTogglesAndTheSecondRifleSwaps()
    {
        // SECOND_GUN is set before Level() so that the loaded scene sees it; the swap below goes
        // through btn2Gun.
        Global.SECOND_GUN = 1;
        Level();
        Run("wait 1.1");
        Assert.True(Go("gun1").activeSelf);
        Assert.True(Go("gun_pan").activeSelf);
        Run("click btn2Gun");
        Assert.True(Go("gun2").activeSelf);
        Assert.Null(Go("gun1"));
        // btnGun holsters whichever rifle is out and removes btn2Gun with it; the next click
        // brings back the first rifle, not the second.
        Run("click btnGun");
        Assert.Null(Go("gun2"));
        Assert.Null(Go("btn2Gun"));
        Run("click btnGun");
        Assert.True(Go("gun1").activeSelf);
    }

    [Fact]
    public void MeatForAmmoNeedsMoreThanElevenMeatAndPaysByDifficulty()
    {
        Global.diff = 1;
        Level();
        Run("wait 1.1");
        var msg = Find<MsgSys>();
        // Clearing message slot 13 lets the trade offer show again, and a frame later its Accept
        // button is up.
        msg.isMsgShow[13] = false;
        Run("wait 0.04");
        Assert.Equal("Accept", Text("Ybtn1"));
        // With 11 meat the trade is refused: CLIP stays at 20, yet the window still closes.
        Global.MEAT = 11;
        Run("click btnYes");
        Assert.Equal(20, Global.CLIP);
        Assert.Null(Go("wnd1"));

        Global.MEAT = 12;
        msg.isMsgShow[13] = false;
        // At diff 1 a trade costs 6 meat and adds 10 to CLIP and to the gun's AmmoPack: 12 meat
        // leaves 6, and 30 leaves 24.
        Run("wait 0.04", "click btnYes");
        Assert.Equal(30, Global.CLIP);
        Assert.Equal(6f, Global.MEAT);
        Assert.Equal(30, Go("gun1").GetComponent<Gun>().AmmoPack);
        Global.MEAT = 30;
        msg.isMsgShow[13] = false;
        Run("wait 0.04", "click btnYes");
        Assert.Equal(24f, Global.MEAT);
    }

    [Fact]
    public void BuildModeHolstersStopsInputAndCleansUp()
    {
        Level();
        Run("wait 1.1", "hold a 2");
        Assert.Equal("BLayer", Find<Player>().surface);
        // A piece left as the current placement, which leaving build mode must destroy.
        Find<BuildMode>().CurrentInstance = new GameObject("piece");
        Run("click btnBuild");
        Assert.Null(Go("gun1"));
        Assert.False(Find<FPSInputControllerMobile>().enabled);
        Assert.True(Go("btn_build_sub").activeSelf);
        Assert.True(Go("Types").activeSelf);
        Assert.Equal("i/btn_building_exit2", Go("btnBuild").GetComponent<Image>().sprite.name);
        Run("click btnBuild");
        Assert.True(Find<FPSInputControllerMobile>().enabled);
        Assert.Null(Go("Types"));
        Assert.Null(Go("piece"));
        Assert.Equal("i/btn_building", Go("btnBuild").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TheDoorOpensAndClosesOnlyNearIt()
    {
        Level();
        var door = Find<DoorScript>();
        // From the start spot the click does nothing. After backing off for 3.4 s, CanUse holds
        // and the door swings to 90° of yaw, checked to one decimal place.
        Run("click btnDoor", "wait 1");
        Assert.False(door.DoorStatus);
        Run("hold s 3.4", "click btnDoor", "wait 1");
        Assert.True(door.CanUse);
        Assert.True(door.DoorStatus);
        Assert.Equal(90f, door.transform.eulerAngles.y, 1);
        Run("click btnDoor", "wait 1");
        Assert.False(door.DoorStatus);
    }

    [Fact]
    public void ChoppingATreeAddsItsWoodAndAFullStockSaysSo()
    {
        Level();
        // A 1.2 s sidestep brings up the hatchet button. The chop adds 50 wood, removes the tree
        // and the button, and the gun comes back.
        Run("wait 2.1", "hold d 1.2");
        Assert.True(Go("btnHatchet").activeSelf);
        Run("click btnHatchet");
        Assert.True(Go("axe").activeSelf);
        Assert.Equal("axe", Go("Main Camera").GetComponent<Animation>().clip);
        Run("wait 2.1");
        Assert.Equal(50, Global.TREE);
        Assert.Null(Go("tree_start"));
        Assert.Null(Go("btnHatchet"));
        Assert.True(Go("gun1").activeSelf);

        // A fresh level in the same test: with TREE at 245 the chop adds nothing and the
        // full-stock message shows.
        Level();
        Run("wait 2.1", "hold d 1.2");
        Global.TREE = 245;
        Run("click btnHatchet", "wait 0.04");
        Assert.Equal(245, Global.TREE);
        Assert.Equal("Can’t take any more wood.", Text("wnd0_txt"));
    }

    [Fact]
    public void TouchingTheHelicopterEndsTheRunWon()
    {
        Global.level = 1;
        Global.AllowLevel = 1;
        Level();
        Run("wait 1.1");
        GameObject helic = Engine.objects.Find(o => o.name == "helic");
        helic.SetActive(true);
        // Placing the player 2 units above the helicopter and waiting briefly is enough to touch
        // it; AllowLevel then goes from 1 to 2 and play stops.
        Go("Player").transform.position = helic.transform.position + new Vector3(0, 2, 0);
        Run("wait 0.1");
        Assert.Equal(2, Global.AllowLevel);
        Assert.False(Global.isPlaying);
        Assert.Null(Go("gun1"));
        Assert.False(Find<FPSInputControllerMobile>().enabled);
        Assert.StartsWith("Congratulations! You passed", Text("wnd0_txt"));
        Assert.Equal("Congratulations! You survived!", Text("wnd1_txt"));
    }

    [Fact]
    public void WindowsOpenWithTheirTextsAndCloseTogether()
    {
        // help: 0 keeps the opening hint away, so no window is up at the start.
        Level(help: 0);
        var ui = Find<UI_shooter>();
        Assert.False(ui.isWndActive());
        // The third argument names a sprite under town/missions/.
        ui.ShowMsg("Title", "Body", "m1");
        Assert.Equal("Title", Text("ttl_wnd0"));
        Assert.Equal("Body", Text("wnd0_txt3"));
        Assert.Equal("town/missions/m1", Go("img_wnd0").GetComponent<Image>().sprite.name);
        ui.ShowMsgYesNo("Trade?");
        Assert.Equal("Cancel", Text("Ybtn2"));
        Assert.True(ui.isWndActive());
        ui.WndClose();
        Assert.False(ui.isWndActive());
        ui.ShowEndMsg();
        Assert.Equal("New game", Text("oText1"));
        Assert.Equal("You failed to survive in Siberia. The harsh conditions turned to be stronger than you.", Text("wnd0_txt"));
        ui.WndClose();
        ui.ShowMsg("plain");
        Assert.Equal("plain", Text("wnd0_txt"));
    }

    [Fact]
    public void EscapeGoesToTheMenuAndFromTheMenuQuits()
    {
        Level();
        // From the level, Escape loads the menu; a frame later, Escape there sets Engine.quit.
        Run("press escape");
        Assert.Equal("menu", Application.loadedLevelName);
        Run("wait 0.04", "press escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void KeyYOpensTheMapAtMostOnceASecond()
    {
        Level();
        // The presses of y come 0.5 s apart. The second is ignored even though the map was closed;
        // the third, a second after the first, opens it again.
        Run("press y");
        Assert.True(Go("wndMap").activeSelf);
        Find<UI_shooter>().WndClose();
        Run("wait 0.5", "press y");
        Assert.Null(Go("wndMap"));
        Run("wait 0.5", "press y");
        Assert.True(Go("wndMap").activeSelf);
    }
}
