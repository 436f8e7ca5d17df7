using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new rink, with the shared flags as a new game has them.
/// </summary>
public abstract class RinkTest
{
    protected readonly Rink rink;

    protected RinkTest()
    {
        Set_Position.IsShoot = Set_Position.freeze_opp = Set_Position.puckinside = Set_Position.Goalflag = Set_Position.supershot_flag = false;
        Puck.freeze_players = false;
        Ai_with_timer.donottouch = Ai_with_timer.RoboShoot = Ai_with_timer.vsdoubleshot = Ai_with_timer.punch_puck = false;
        attack_timer.at_work = false;
        rink = new Rink();
    }

    // Runs frames until the condition holds and returns the game time that took.
    protected static float Until(Func<bool> condition, float limit)
    {
        float start = Time.time;
        while (!condition())
        {
            Assert.True(Time.time - start < limit, "not within " + limit + " s");
            Engine.Run(Time.fixedDeltaTime);
        }
        return Time.time - start;
    }

    protected static string Printed(float seconds)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        Engine.Run(seconds);
        Console.SetOut(console);
        return printed.ToString();
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
    }
}
