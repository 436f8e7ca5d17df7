/*
 * Builds in code the rink scene that the scripts expect, in place of a scene file: the goals,
 * puck, opponent, player, cameras, attack timer and ship, with the inspector values set on each
 * script. The constructor first empties the engine, then creates every object through Place or
 * Add, so each one joins the engine's object list and takes part in the frame loop. Private
 * serialized fields of the player controller are set by reflection in Serialized. Tests and the
 * start keep the returned fields to read positions and flags while frames run.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// What the rink's scene would hold: its objects, the scripts' components on them and the inspector
/// values, in the editor's place. The player's goal is at z = -40, the opponent's at z = 40.
/// </summary>
public class Rink
{
    public GameObject opponent, puck, player, main_camera, follow_camera, timer, red_screen, freezer, ship, finish;
    public Ai_with_timer ai;
    public attack_timer attack;
    public Fight_ships fight;

    public Rink()
    {
        // Clear runs first, so the menu's objects, pending invokes and any axes or keys set before
        // are dropped; input has to be set after the rink is built, as the start does with the
        // Vertical axis.
        Engine.Clear();
        red_screen = new GameObject("Red screen");
        freezer = new GameObject("Freezer");
        Image player_color_1 = Add<Image>("Player color 1"), player_color_2 = Add<Image>("Player color 2");
        Text forcolor = Add<Text>("For color");
        forcolor.color = new Color(1, 1, 1, 1);
        GameObject player_gates = Place("Player gates", 0, 0, -40);
        GameObject opp_gates = Place("Opponent gates", 0, 0, 40);
        gates_opp_scale scale = opp_gates.AddComponent<gates_opp_scale>();
        scale.coll = Place("Opponent gates collider", 0, 0, 40);
        scale.szz = 1;

        // The puck's collider keeps the default radius 0.5 and the opponent's is 1, so the two
        // touch once their centres are under 1.5 apart; a drag of 1 scales velocity by 1 - 1 *
        // 0.02 = 0.98 each frame.
        puck = Place("Puck", 0, 0.1f, 0);
        puck.tag = "Puck";
        puck.AddComponent<Rigidbody>().drag = 1;
        puck.AddComponent<Collider>();

        opponent = Place("Opponent", 0, 0.2f, 20);
        opponent.AddComponent<Rigidbody>().drag = 1;
        opponent.AddComponent<Collider>().radius = 1;
        ai = opponent.AddComponent<Ai_with_timer>();
        ai.speed_a0 = ai.speed_a1 = ai.speed_a2 = 5;
        ai.speed_puck_res = 10;
        ai.puck = puck;
        ai.opp_Startplace = Place("Opponent start place", 0, 0.2f, 20);
        // With a parent, Place's coordinates are local: the shoot dot stays 2.5 units along the
        // opponent's forward axis and turns with it.
        ai.shoot_dot = Place("Shoot dot", 0, 0, 2.5f, opponent.transform);
        ai.player_gates = player_gates;
        ai.player_gates_coll = Place("Player gates collider", 0, 0, -40);
        // The five shot targets lie on the player's goal line at z = -40, spread across x = -6,
        // -3, 0, 3 and 6.
        ai.shot_result_1 = Place("Shot result 1", -6, 0.1f, -40);
        ai.shot_result_2 = Place("Shot result 2", -3, 0.1f, -40);
        ai.shot_result_3 = Place("Shot result 3", 0, 0.1f, -40);
        ai.shot_result_4 = Place("Shot result 4", 3, 0.1f, -40);
        ai.shot_result_5 = Place("Shot result 5", 6, 0.1f, -40);
        ai.red_screen = red_screen;
        ai.freezer = freezer;
        ai.ai_master_color_1 = Add<Image>("Opponent color 1");
        ai.ai_master_color_2 = Add<Image>("Opponent color 2");
        ai.player_color_1 = player_color_1;
        ai.player_color_2 = player_color_2;
        ai.forcolor = forcolor;

        player = Place("Player", 15, 0, -20);
        player.tag = "Player";
        ai.player = player;
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        // The reach trigger of radius 1 meets the puck under 1.5 units and the opponent under 2;
        // as a trigger it raises OnTriggerEnter on both sides, not OnCollisionEnter.
        Collider reach = player.AddComponent<Collider>();
        reach.radius = 1;
        reach.isTrigger = true;
        FirstPersonController_ea controller = player.AddComponent<FirstPersonController_ea>();
        controller.opp_gates = opp_gates;
        controller.startpos = Place("Player start place", 15, 0, -20);
        controller.coef_go_home = 0.05f;
        controller.m_WalkSpeed = 5;
        controller.m_MouseLook = new MouseLook();
        // These fields are private, so only reflection can give them the values a scene would
        // hold.
        Serialized(controller, "m_IsWalking", true);
        Serialized(controller, "m_RunSpeed", 10f);
        Serialized(controller, "m_RunstepLenghten", 0.7f);
        Serialized(controller, "m_JumpSpeed", 5f);
        Serialized(controller, "m_StickToGroundForce", 10f);
        Serialized(controller, "m_GravityMultiplier", 2f);
        Serialized(controller, "m_UseFovKick", true);
        Serialized(controller, "m_UseHeadBob", true);
        Serialized(controller, "m_StepInterval", 5f);
        // The main camera is a child 0.8 above the player, so it follows the player's position and
        // turn.
        main_camera = Place("Main camera", 0, 0.8f, 0, player.transform);
        main_camera.tag = "MainCamera";
        main_camera.AddComponent<Camera>();
        main_camera.AddComponent<Cam_script>();

        follow_camera = Place("Follow camera", 30, 10, 0);
        follow_camera.AddComponent<Camera>();
        follow_camera.AddComponent<Camera_follow_opp>().robot = opponent;

        timer = new GameObject("Attack timer");
        attack = timer.AddComponent<attack_timer>();
        attack.puck = puck;
        attack.player = player;
        attack.red_screen = red_screen;
        attack.puck_position = Place("Puck position", 0, 0, 1.5f, player.transform);
        attack.player_color_1 = player_color_1;
        attack.player_color_2 = player_color_2;
        attack.attack_timer_text = Add<Text>("Attack timer text");
        attack.forcolor = forcolor;

        ship = Place("F3 ship", -300, 60, 300);
        finish = Place("F3 ship finish place", 300, 80, 300);
        F3_Ship f3 = ship.AddComponent<F3_Ship>();
        f3.ship = ship;
        f3.f3_ship_startplace = Place("F3 ship start place", -300, 60, 300);
        f3.f3_ship_finishplace = finish;
        fight = new GameObject("Fight ships").AddComponent<Fight_ships>();
        fight.Ship_shot = new GameObject("Ship shot");
        fight.Explo_death_star = new GameObject("Explosion");
        fight.Fire_in_the_hole = new GameObject("Fire in the hole");
        fight.Shooted = new GameObject("Shooted");
    }

    static GameObject Place(string name, float x, float y, float z, Transform parent = null)
    {
        GameObject placed = new GameObject(name);
        placed.transform.parent = parent;
        placed.transform.localPosition = new Vector3(x, y, z);
        return placed;
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    // Sets a private [SerializeField] value, as Unity's scene loader does.
    static void Serialized(object target, string field, object value)
    {
        // GetField with these flags sees only instance fields declared on the controller's own
        // type; a misspelt name gives null and SetValue then throws NullReferenceException, and a
        // value of another type throws ArgumentException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
