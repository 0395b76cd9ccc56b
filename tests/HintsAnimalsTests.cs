/*
 * Checks when the hint windows and the damage blink appear, and how hostile and wandering animals
 * move. Each test sets Global survival values or animal fields and then waits frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Hints and damage, animals.</summary>
public class HintsAnimalsTests : GameTest
{
    [Fact]
    public void HintsShowAtTheirThresholdsAndCloseAfterTheirTime()
    {
        Level();
        Assert.Equal("The helicopter will be waiting for you at the spot indicated on the map.", Text("wnd0_txt"));
        // HUNGRY at 94 brings the supplies hint. COLD at 44 brings a cold hint, which closes after
        // 5.5 s, and COLD at 24 brings a harsher one.
        Global.HUNGRY = 94;
        Run("wait 1.1");
        Assert.Equal("Ran out of supplies. It would be great to find something to eat.", Text("wnd0_txt"));
        Global.COLD = 44;
        Run("wait 0.1");
        Assert.Equal("I am cold. It's time to find a house to keep warm.", Text("wnd0_txt"));
        Run("wait 5.5");
        Assert.Null(Go("wnd0"));
        Run("wait 1.5");
        Global.COLD = 24;
        Run("wait 0.1");
        Assert.Equal("I'm freezing! Need to rush into the house.", Text("wnd0_txt"));
    }

    [Fact]
    public void WithHintsOffOnlyTheAllowedSlotsFireAndDamageBlinks()
    {
        Level(help: 0);
        Assert.Null(Go("wnd0"));
        // With hints off, low COLD and HUNGRY raise no window, yet some Death images blink, and
        // slot 6 is marked shown while slot 7 is not.
        Global.COLD = 20; Global.HUNGRY = 15;
        Run("wait 0.1");
        Assert.Null(Go("wnd0"));
        Assert.Contains(Enumerable.Range(1, 6), i => Go("Death" + i).GetComponent<Image>().enabled);
        var msg = Find<MsgSys>();
        Assert.True(msg.isMsgShow[6] && !msg.isMsgShow[7]);
        Run("wait 3");
        for (int i = 1; i <= 6; i++) Assert.False(Go("Death" + i).GetComponent<Image>().enabled);

        // Clearing slot 16 brings the win window, here reporting 0 miles and 8 hours.
        msg.isMsgShow[16] = false;
        Run("wait 0.04");
        Assert.Equal("Congratulations! You survived!", Text("wnd1_txt"));
        Assert.StartsWith("Congratulations! You passed0 miles for  0 days 8 hours.", Text("wnd0_txt"));
    }

    [Fact]
    public void AHostileAnimalThatSeesThePlayerChasesAndAttacks()
    {
        Level();
        Global.isBearEnemy = 1;
        var bear = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Enemy/BEAR"), new Vector3(0, 0, -12), Quaternion.identity);
        bear.tag = "Enemy";
        var e = bear.GetComponent<Enemy>();
        e.timethink = 0;
        bear.transform.position = new Vector3(0, 0, 12);
        Run("wait 0.04");
        // At z 12 the bear does not reach state 5. At z −12, facing yaw 355, it does, and it drops
        // to y 0.1.
        Assert.NotEqual(5, e.state);
        e.timethink = 0;
        bear.transform.position = new Vector3(0, 0, -12);
        bear.transform.eulerAngles = new Vector3(0, 355, 0);
        Run("wait 0.04");
        Assert.Equal(0.1f, bear.transform.position.y, 3);
        Assert.Equal(5, e.state);
        // After 2.5 s the bear is in state 3, between z −4.5 and 0, and COLD is down to 80, with
        // HEALTH at the lower of COLD and HUNGRY. The next hit, 3.1 s later, leaves COLD at 60.
        Run("wait 2.5");
        Assert.Equal(3, e.state);
        Assert.InRange(bear.transform.position.z, -4.5f, 0);
        Assert.Equal(80f, Global.COLD, 0);
        Assert.Equal(System.Math.Min(Global.COLD, Global.HUNGRY), Global.HEALTH);
        Assert.True(Find<MsgSys>().dtm1 > Time.time);
        Run("wait 3.1");
        Assert.Equal(60f, Global.COLD, 0);
    }

    [Fact]
    public void AnimalsWanderOnTheGround()
    {
        Level();
        var fox = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Enemy/FOX"), new Vector3(30, 5, -30), Quaternion.identity);
        fox.tag = "Enemy";
        var e = fox.GetComponent<Enemy>();
        // State 0 with a long timethink keeps the fox walking toward targetPosition, so x grows
        // while it falls from y 5 to the ground at 0.1.
        e.state = 0; e.timethink = 100;
        e.targetPosition = new Vector3(60, 0, -30);
        Run("wait 1");
        Assert.True(fox.transform.position.x > 31);
        Assert.Equal(0.1f, fox.transform.position.y, 3);
        Assert.Equal("walk", fox.GetComponent<Animation>().clip);
        e.state = 1;
        Run("wait 0.1");
        // Passes when state 1 comes with idle or walk, or when any other state comes with any
        // other clip. For example, state 1 with walk gives 1 + 0 − 1 = 0, while state 1 with run
        // gives 1.
        Assert.Equal(0, e.state + (fox.GetComponent<Animation>().clip == "idle" || fox.GetComponent<Animation>().clip == "walk" ? 0 : 1) - 1);
    }
}
