/*
 * Drives the opponent script through the rink scene and checks positions, velocities, colours and
 * the static flags after set stretches of game time. Each test starts from the rink built by
 * RinkTest, changes the puck, player or shared flags to stage a case, then runs frames through Run
 * or Until. Expected values come from the rink's inspector numbers traced through a frame of 0.02
 * s, for example speed 5 and speed_puck_res 10. The shared static flags are read straight from
 * Ai_with_timer and Set_Position.
 */
using UnityEngine;
using Xunit;

public class OpponentTests : RinkTest
{
    [Fact]
    public void Opponent_chases_the_loose_puck_and_is_held_at_its_height()
    {
        Vector3 start = rink.opponent.transform.position, puck = rink.puck.transform.position;
        Engine.Run(0.02f);
        Vector3 at = rink.opponent.transform.position;
        // After one frame the opponent is expected 0.2 * 5 * 0.02 = 0.02 of the way from its start
        // towards the puck, with 0.0001 added on top.
        Near(Vector3.Lerp(start, puck, 0.2f * 5 * 0.02f + 0.0001f), at);
        Near((puck - at).normalized, rink.opponent.transform.forward);
        Engine.Run(0.5f);
        Assert.True(rink.opponent.transform.position.y < 0.19f);
        Engine.Run(0.6f);
        // After 1.12 s in all, the opponent is expected back at its set height of 0.2 while still
        // in state 0.
        Assert.Equal(0.2f, rink.opponent.transform.position.y);
        Assert.Equal(0, Ai_with_timer.a);
    }

    [Fact]
    public void Boost_k_lands_only_while_the_opponent_still_chases_the_puck()
    {
        // Within 2.1 s the chase prints "k=1 now"; once the puck is inside the player and hidden,
        // two more seconds must pass without it.
        Assert.Contains("k=1 now", Printed(2.1f));
        Set_Position.puckinside = true;
        rink.puck.SetActive(false);
        Assert.DoesNotContain("k=1 now", Printed(2));
        Assert.Equal(1, Ai_with_timer.a);
    }

    [Fact]
    public void Opponent_takes_the_puck_carries_it_and_shoots_near_the_goal()
    {
        rink.puck.transform.position = new Vector3(0, 0.1f, -15);
        Until(() => Ai_with_timer.a == 2, 6);
        Assert.False(rink.puck.activeSelf);
        Assert.Equal(new Color(1, 0, 0, 1), rink.ai.ai_master_color_1.color);
        Assert.Equal(new Color(1, 0, 0, 1), rink.ai.ai_master_color_2.color);
        Vector3 from = rink.opponent.transform.position;
        Engine.Run(0.02f);
        // Carrying, the opponent moves 0.2 * 5 * 0.2 * 0.02 = 0.004 of the way to the player's
        // goal per frame, at height 0.2.
        Vector3 carried = Vector3.Lerp(from, rink.ai.player_gates.transform.position, 0.2f * 5 * 0.2f * 0.02f);
        Near(new Vector3(carried.x, 0.2f, carried.z), rink.opponent.transform.position);

        // The puck is expected back between 0.2 and 0.52 s after the take, counting the 0.02 s
        // frame already run.
        Assert.InRange(Until(() => rink.puck.activeSelf, 0.6f) + 0.02f, 0.2f, 0.52f);
        Vector3 at = rink.opponent.transform.position;
        GameObject[] results = { rink.ai.shot_result_1, rink.ai.shot_result_2, rink.ai.shot_result_3, rink.ai.shot_result_4, rink.ai.shot_result_5 };
        Vector3 target = results[rink.ai.Shot_res].transform.position;
        // In the shot frame the puck covers t = 10 * 0.02 = 0.2 of the way from the opponent to
        // the chosen shot target, and moves at 25 along the opponent's forward axis.
        float t = rink.ai.speed_puck_res * Time.fixedDeltaTime;
        Near(Vector3.Lerp(at, target, t), rink.puck.transform.position);
        Near(rink.opponent.transform.forward * 25, rink.puck.GetComponent<Rigidbody>().velocity);

        Engine.Run(1.9f);
        Near(at, rink.opponent.transform.position);
        Assert.Equal(2, Ai_with_timer.a);
        Engine.Run(0.2f);
        Assert.Equal(0, Ai_with_timer.a);
        Assert.True(Vector3.Distance(at, rink.opponent.transform.position) > 0.1f);
    }

    [Fact]
    public void Far_from_the_goal_no_shot_comes_within_a_second()
    {
        Until(() => Ai_with_timer.a == 2, 6);
        Assert.True(Vector3.Distance(rink.opponent.transform.position, rink.ai.player_gates.transform.position) > 30);
        // More than 30 units from the goal, the puck must still be hidden after 0.98 s.
        Engine.Run(0.98f);
        Assert.False(rink.puck.activeSelf);
    }

    [Fact]
    public void A_hidden_puck_held_while_chasing_comes_back_at_the_shoot_dot()
    {
        rink.puck.transform.position = new Vector3(0, 0.1f, -15);
        Until(() => Ai_with_timer.a == 2, 6);
        Until(() => rink.puck.activeSelf, 0.6f);
        // Putting the puck on the opponent with no speed makes their centres 0 apart, under 0.5 +
        // 1, so the contact comes in the next frame.
        rink.puck.transform.position = rink.opponent.transform.position;
        rink.puck.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Vector3 dot = rink.ai.shoot_dot.transform.position;
        Engine.Run(0.02f);
        Assert.False(rink.puck.activeSelf);

        Until(() => rink.puck.activeSelf, 2.1f);
        Assert.Equal(0, Ai_with_timer.a);
        Near(dot, rink.puck.transform.position);
    }

    [Fact]
    public void Opponent_takes_the_puck_from_the_player_on_the_second_touch_while_the_timer_is_off()
    {
        // With the timer object inactive, the engine sends attack_timer no Update, so only the
        // opponent acts on the player's puck.
        rink.timer.SetActive(false);
        Set_Position.puckinside = true;
        rink.puck.SetActive(false);
        Engine.Run(0.02f);
        Assert.Equal(1, Ai_with_timer.a);
        Near((rink.player.transform.position - rink.opponent.transform.position).normalized, rink.opponent.transform.forward);

        Until(() => rink.red_screen.activeSelf, 5);
        Assert.True(Set_Position.puckinside);
        // The hit throws the opponent back at 20 along its forward axis, and the red screen is off
        // again 0.1 s later.
        Near(rink.opponent.transform.forward * -20, rink.opponent.GetComponent<Rigidbody>().velocity);
        Engine.Run(0.1f);
        Assert.False(rink.red_screen.activeSelf);

        Vector3 puck = rink.puck.transform.position;
        Until(() => !Set_Position.puckinside, 5);
        Assert.True(rink.puck.activeSelf);
        // The taken puck reappears 10 units along x and 10 along z from where it was, moving at 50
        // against the opponent's forward axis.
        Near(puck + new Vector3(10, 0, 10), rink.puck.transform.position);
        Near(rink.opponent.transform.forward * -50, rink.puck.GetComponent<Rigidbody>().velocity);
        Assert.Equal(0, Ai_with_timer.a);
    }

    [Fact]
    public void Player_knocks_the_puck_from_the_carrying_opponent_and_its_pending_shot_is_called_off()
    {
        rink.puck.transform.position = new Vector3(0, 0.1f, -15);
        Until(() => Ai_with_timer.a == 2, 6);
        Vector3 puck = rink.puck.transform.position;
        // Placing the player on the opponent puts them 0 apart, under the 1 + 1 of their radii, so
        // the trigger fires in the next frame.
        rink.player.transform.position = rink.opponent.transform.position;
        Engine.Run(0.02f);
        Assert.True(rink.puck.activeSelf);
        Assert.False(rink.ai.ai_puck_inside);
        Assert.Equal(0, Ai_with_timer.a);
        Near(puck + new Vector3(10, 0, 10), rink.puck.transform.position);
        Near(rink.opponent.transform.forward * -50, rink.puck.GetComponent<Rigidbody>().velocity);
        // Running 0.6 s afterwards checks that the shot scheduled before the knock never lands.
        Engine.Run(0.6f);
        Assert.False(Ai_with_timer.RoboShoot);
        Assert.False(Ai_with_timer.donottouch);
    }

    [Fact]
    public void Frozen_opponent_stops_and_gets_its_velocity_back_after_three_seconds()
    {
        Engine.Run(0.02f);
        Rigidbody body = rink.opponent.GetComponent<Rigidbody>();
        body.velocity = new Vector3(3, 0, 0);
        Set_Position.freeze_opp = true;
        Engine.Run(0.02f);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.True(rink.freezer.activeSelf);
        Vector3 at = rink.opponent.transform.position;

        // The freeze is expected to last about three seconds, between 2.9 and 3.05, with the
        // opponent unmoved and the stored velocity of (3, 0, 0) given back.
        Assert.InRange(Until(() => !Set_Position.freeze_opp, 3.1f), 2.9f, 3.05f);
        Near(at, rink.opponent.transform.position);
        Near(new Vector3(3, 0, 0), body.velocity);
        Assert.False(rink.freezer.activeSelf);
    }

    [Fact]
    public void After_a_goal_both_go_back_to_their_start_places()
    {
        // Half a second of forward input moves the player off its start, so the return step can be
        // seen.
        Engine.axes["Vertical"] = 1;
        Engine.Run(0.5f);
        Rigidbody body = rink.opponent.GetComponent<Rigidbody>();
        body.velocity = new Vector3(3, 0, 0);
        Vector3 player = rink.player.transform.position;
        Set_Position.Goalflag = true;
        Puck.freeze_players = true;
        Engine.Run(0.02f);
        Near(rink.ai.opp_Startplace.transform.position, rink.opponent.transform.position);
        Assert.Equal(Vector3.zero, body.velocity);
        // In one frame the player moves 0.05 of the way back to its start at (15, 0, -20), the
        // coef_go_home set in the rink, while the opponent jumps straight to its start place.
        Near(Vector3.Lerp(player, new Vector3(15, 0, -20), 0.05f), rink.player.transform.position);
    }
}
