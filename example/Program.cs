// The start: the host's part. A click on the menu, the rink's scene, the player's input, then the
// frames that Unity would run, with a status line a second, and the menu's Exit.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Buttons menu = new GameObject("Menu").AddComponent<Buttons>();
menu.Select_Scene();
Console.WriteLine("Scene loaded: " + SceneManager.GetActiveScene().name);

Rink rink = new Rink();
Engine.axes["Vertical"] = 1;
for (int second = 1; second <= 20; second++)
{
    if (second == 3)
    {
        Engine.axes["Vertical"] = 0;
    }
    Engine.Run(1);
    Console.WriteLine($"[{second} s] a={Ai_with_timer.a} opponent={rink.opponent.transform.position} puck={rink.puck.transform.position} "
        + $"puck active={rink.puck.activeSelf} player={rink.player.transform.position} timer={rink.attack.attack_timer_text.text}");
}

menu.Exit();
Engine.Run(1);
Console.WriteLine("Application quit: " + Engine.quit);
