/*
 * Checks player, camera and ship behaviour by driving the engine with fake axes, keys and buttons,
 * then reading transforms and flags from the new rink each test gets. Each test advances game time
 * in steps with Engine.Run. Input set in Engine.axes, keys or buttons stays in effect until the
 * test clears it. Movement, field of view, jump height and effect timing are asserted against
 * fixed numbers.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : RinkTest
{
    [Fact]
    public void Player_turns_with_the_mouse_and_walks_along_its_facing_with_head_bob()
    {
        Engine.Run(0.1f);
        // One 0.02 s frame with Mouse X at 22.5 is expected to turn the player to exactly 45
        // degrees of yaw. The axis is zeroed straight after so walking starts from that heading.
        Engine.axes["Mouse X"] = 22.5f;
        Engine.Run(0.02f);
        Engine.axes["Mouse X"] = 0;
        Assert.Equal(45, rink.player.transform.rotation.eulerAngles.y, 2);
        Vector3 from = rink.player.transform.position, camera = rink.main_camera.transform.localPosition;
        float bob = 0;
        Engine.axes["Vertical"] = 1;
        // 50 frames of 0.02 s make one second, so the 5-unit displacement asserted below means a
        // walking speed of 5 units per second. The largest camera offset seen over those frames is
        // the measured head bob.
        for (int frame = 0; frame < 50; frame++)
        {
            Engine.Run(0.02f);
            bob = System.Math.Max(bob, Vector3.Distance(camera, rink.main_camera.transform.localPosition));
        }
        Near(rink.player.transform.forward * 5, rink.player.transform.position - from);
        Assert.True(bob > 0.05f);
    }

    [Fact]
    public void Running_with_left_shift_is_faster_and_kicks_the_field_of_view()
    {
        Camera camera = rink.main_camera.GetComponent<Camera>();
        Engine.axes["Vertical"] = 1;
        // The player walks for 0.2 s before shift is held, so the timed second below measures
        // running speed, expected at 10 units per second.
        Engine.Run(0.2f);
        Engine.keys.Add(KeyCode.LeftShift);
        Vector3 from = rink.player.transform.position;
        Engine.Run(1);
        Near(rink.player.transform.forward * 10, rink.player.transform.position - from);
        Engine.Run(0.1f);
        // 63 is 3 degrees above the 60 restored after shift is released and 1.1 s pass.
        Assert.Equal(63, camera.fieldOfView, 3);
        Engine.keys.Clear();
        Engine.Run(1.1f);
        Assert.Equal(60, camera.fieldOfView, 3);
    }

    [Fact]
    public void Jump_leaves_the_ground_and_gravity_brings_the_player_down()
    {
        CharacterController body = rink.player.GetComponent<CharacterController>();
        Engine.Run(0.1f);
        Engine.buttons.Add("Jump");
        Engine.Run(0.2f);
        Assert.True(rink.player.transform.position.y > 0.3f);
        Assert.False(body.isGrounded);
        Engine.Run(1);
        // After one more second the player must be back at height exactly 0 and grounded again.
        Assert.Equal(0, rink.player.transform.position.y);
        Assert.True(body.isGrounded);
    }

    [Fact]
    public void Cameras_keep_the_view_level_and_turn_to_the_robot_without_moving()
    {
        Vector3 at = rink.follow_camera.transform.position;
        Engine.axes["Mouse X"] = 1;
        Engine.axes["Mouse Y"] = 1;
        // One second of Mouse X and Mouse Y input must yaw the player past 90 degrees. The main
        // camera must stay aligned with the player's facing, and its right axis must stay level.
        Engine.Run(1);
        Near(rink.player.transform.forward, rink.main_camera.transform.forward);
        Assert.Equal(0, rink.main_camera.transform.right.y, 3);
        Assert.True(rink.player.transform.rotation.eulerAngles.y > 90);
        // The follow camera must not move from its starting point, only rotate to face the
        // opponent.
        Near(at, rink.follow_camera.transform.position);
        Near((rink.opponent.transform.position - at).normalized, rink.follow_camera.transform.forward);
    }

    [Fact]
    public void Ship_eases_to_its_finish_and_the_fight_effects_come_and_go()
    {
        float before = Vector3.Distance(rink.ship.transform.position, rink.finish.transform.position);
        // The ship's shot must not be active at 0.98 s but must be at 1.02 s, together with the
        // two other effects.
        Engine.Run(0.98f);
        Assert.False(rink.fight.Ship_shot.activeSelf);
        Engine.Run(0.04f);
        Assert.True(rink.fight.Ship_shot.activeSelf);
        Assert.True(rink.fight.Explo_death_star.activeSelf);
        Assert.True(rink.fight.Fire_in_the_hole.activeSelf);
        Assert.True(Vector3.Distance(rink.ship.transform.position, rink.finish.transform.position) < before);
        Near((rink.finish.transform.position - rink.ship.transform.position).normalized, rink.ship.transform.forward);
        Engine.Run(1);
        Assert.False(rink.fight.Ship_shot.activeSelf);
        Assert.False(rink.fight.Explo_death_star.activeSelf);
        // Until starts 2.02 s into the game, so the next shot must appear between 2.95 and 5.01 s
        // after that point.
        Assert.InRange(Until(() => rink.fight.Ship_shot.activeSelf, 5.1f), 2.95f, 5.01f);
    }
}
