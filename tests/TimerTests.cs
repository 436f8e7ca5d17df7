/*
 * Checks the five-second attack countdown that runs while Set_Position.puckinside is true. Each
 * test drives it by setting that flag and advancing game time. The tests assert the shown digit,
 * the at_work flag, where the puck is released and how fast, the red screen, the player colours,
 * and the reset to "5".
 */
using UnityEngine;
using Xunit;

public class TimerTests : RinkTest
{
    [Fact]
    public void Attack_timer_counts_down_and_releases_the_puck_at_zero()
    {
        rink.opponent.SetActive(false);
        // Both player colours are made opaque blue so the zero alpha asserted after release shows
        // the release fading them out.
        rink.attack.player_color_1.color = rink.attack.player_color_2.color = new Color(0, 0, 1, 1);
        Set_Position.puckinside = true;
        rink.puck.SetActive(false);
        // Half a second in, the text already shows "5" and then drops one digit per second; at "1"
        // no time is run, so Until below measures the remaining wait.
        Engine.Run(0.5f);
        foreach (string shown in new[] { "5", "4", "3", "2", "1" })
        {
            Assert.Equal(shown, rink.attack.attack_timer_text.text);
            Assert.True(rink.attack.attack_timer_text.gameObject.activeSelf);
            Assert.True(attack_timer.at_work);
            Engine.Run(shown == "1" ? 0 : 1);
        }

        Until(() => !Set_Position.puckinside, 0.6f);
        Assert.True(rink.puck.activeSelf);
        // The puck reappears 10 units along x and z from puck_position, moving at 50 times the
        // player's forward vector.
        Near(rink.attack.puck_position.transform.position + new Vector3(10, 0, 10), rink.puck.transform.position);
        Near(rink.player.transform.forward * 50, rink.puck.GetComponent<Rigidbody>().velocity);
        Assert.True(rink.red_screen.activeSelf);
        Assert.Equal(0, rink.attack.player_color_1.color.a);
        Assert.Equal(0, rink.attack.player_color_2.color.a);
        Assert.False(rink.attack.attack_timer_text.gameObject.activeSelf);
        // 0.06 s after release the count is back at "5" and the red screen is gone.
        Engine.Run(0.06f);
        Assert.Equal("5", rink.attack.attack_timer_text.text);
        Assert.False(rink.red_screen.activeSelf);
    }

    [Fact]
    public void Releasing_the_puck_early_hides_the_count_and_resets_it()
    {
        rink.opponent.SetActive(false);
        Set_Position.puckinside = true;
        // 2.1 s of holding the puck gives "3", two steps down from "5".
        Engine.Run(2.1f);
        Assert.Equal("3", rink.attack.attack_timer_text.text);
        Set_Position.puckinside = false;
        Engine.Run(0.02f);
        Assert.False(rink.attack.attack_timer_text.gameObject.activeSelf);
        Assert.False(attack_timer.at_work);
        Set_Position.puckinside = true;
        Engine.Run(0.02f);
        Assert.Equal("5", rink.attack.attack_timer_text.text);
    }

    [Fact]
    public void While_the_timer_counts_one_touch_of_the_opponent_knocks_the_puck_loose()
    {
        // Unlike the other tests, the opponent stays active here, so the release must come from
        // the opponent rather than from the count reaching zero.
        Set_Position.puckinside = true;
        rink.puck.SetActive(false);
        Engine.Run(0.02f);
        Until(() => rink.red_screen.activeSelf, 5);
        Assert.False(Set_Position.puckinside);
        Assert.True(rink.puck.activeSelf);
        Assert.False(attack_timer.at_work);
    }
}
