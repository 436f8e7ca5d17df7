/*
 * Checks that each menu button makes its own scene the active one, and that after Exit the frame
 * loop runs no frame at all, so game time stays where it was.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Buttons_load_their_scenes_and_exit_stops_the_loop()
    {
        Buttons menu = new GameObject("Menu").AddComponent<Buttons>();
        menu.Select_Scene();
        Assert.Equal("Scene_selector", SceneManager.GetActiveScene().name);
        menu.Options();
        Assert.Equal("Options", SceneManager.GetActiveScene().name);
        menu.Info();
        Assert.Equal("Info", SceneManager.GetActiveScene().name);
        menu.Exit();
        float time = Time.time;
        Engine.Run(1);
        Assert.True(Engine.quit);
        Assert.Equal(time, Time.time);
    }
}
