/*
 * Drives a physics-bodied opponent through three states held in the static a: 0 chases the puck, 1
 * chases the player while Set_Position.puckinside shows the player carrying it, and 2 carries the
 * hidden puck towards the player's gates. OnCollisionEnter handles picking up the puck,
 * OnTriggerEnter handles player contact (losing the puck or knocking it from the player), and a
 * shot is scheduled with Invoke so Stop_a fires after a random delay. After a shot or a loss,
 * Freeze_after_shoot holds the opponent for 2 s and Unfreeze_after_shoot returns it to state 0.
 * Statics such as a, power and punch_puck are shared with other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class Ai_with_timer : MonoBehaviour
{
    public float speed_puck = 0.3f;
    public float speed_player = 0.3f;
    public float speed_ai = 0.2f;
    public float speed_ai_brake = 1f;
    public float a2_power = 0.5f;
    /// <summary>
    /// State of the opponent: 0 chase puck, 1 chase player, 2 carry puck; static, so other scripts
    /// read and set the same value.
    /// </summary>
    public static int a;
    public GameObject shot_result_1;
    public GameObject shot_result_2;
    public GameObject shot_result_3;
    public GameObject shot_result_4;
    public GameObject shot_result_5;
    /// <summary>
    /// Multiplied by fixedDeltaTime to give the lerp fraction that places the puck between the
    /// opponent and the chosen shot point in Stop_a.
    /// </summary>
    public float speed_puck_res;
    /// <summary>
    /// Random pick from 0 to 4 that chooses shot_result_1 to shot_result_5.
    /// </summary>
    public int Shot_res;
    public GameObject puck;
    public GameObject player;
    public GameObject shoot_dot;
    public float speed_a0;
    public float speed_a1;
    public float speed_a2;
    public GameObject opp_Startplace;
    public GameObject player_gates;
    public GameObject player_gates_coll;
    public GameObject red_screen;
    public float ai_szz;
    /// <summary>
    /// True from pickup until a shot or a loss; the puck object stays inactive for that whole time.
    /// </summary>
    public bool ai_puck_inside;
    public static bool RoboShoot;
    public static bool donottouch;
    /// <summary>
    /// True during the 0.1 s red flash after a first touch; it blocks the second-touch branch until
    /// a Red_screen_off, here or in attack_timer, clears it.
    /// </summary>
    public static bool punch_puck;
    /// <summary>
    /// Marks that the first touch happened, so the next touch knocks the puck out.
    /// </summary>
    public bool punch_nextif;
    /// <summary>
    /// freeze_opp_after_shot halts all three states; ai_speed_pos_1 limits the velocity reset in
    /// state 1 to once per 2 s.
    /// </summary>
    public bool freeze_opp_after_shot,ai_speed_pos_1,delay_second_touch;
    public GameObject freezer;
    public Image ai_master_color_1, ai_master_color_2;
    public Image  player_color_1, player_color_2;
    /// <summary>
    /// Velocities saved by Freeze and Freeze_after_shoot and given back when they end.
    /// </summary>
    public Vector3 oldspeed, oldspeed_angular;
    /// <summary>
    /// Impulse for knocking the puck out; a shot uses half, 25 at the default 50.
    /// </summary>
    public static int power = 50;
    private Vector3 direction;
    public bool first_touch_ai;
    public bool first_touch_player;
    private int booster;
    private int rnd_shoot;
    public Text forcolor;
    public static bool vsdoubleshot;
    float k;
    Rigidbody ai_rb;
    // Start is called before the first frame update
    void Start()
    {
        ai_rb = GetComponent<Rigidbody>();
        a = 0;
        gameObject.transform.position = opp_Startplace.transform.position;
        // From 1 s after start, pins the height to 0.2 every 0.01 s.
        InvokeRepeating("Go_down_buddy", 1, 0.01f);
        // Alpha 0 hides the carrying indicators until a pickup turns them opaque red.
        ai_master_color_1.color = new Color(forcolor.color.r, forcolor.color.g, forcolor.color.b, 0);
        ai_master_color_2.color = new Color(forcolor.color.r, forcolor.color.g, forcolor.color.b, 0);
        freezer.SetActive(false);
        red_screen.SetActive(false);
    }

    void FixedUpdate()
    {
        print("ai_puck_inside: " + ai_puck_inside.ToString());
        print("a=" + a.ToString());
        print("Ishoot" + Set_Position.IsShoot.ToString());
        print("RoboShoot" +RoboShoot.ToString());

        // Recovery when the flag says the opponent carries the puck but the state is chase and the
        // puck is hidden: the puck reappears at shoot_dot and the opponent is frozen.
        if (puck.activeSelf == false && a == 0 && Set_Position.freeze_opp == false && freeze_opp_after_shot == false && ai_puck_inside)
        {
            print("i`m stuck");
            puck.SetActive(true);
            puck.transform.position = shoot_dot.transform.position;
            a = 0;
            Freeze_after_shoot();
        }

        // Player possession overrides the state every step unless a freeze is active.
        if (Set_Position.puckinside && Set_Position.freeze_opp == false && freeze_opp_after_shot == false)
        {
            a = 1;
        }

        // The integer range excludes 1210, so only 1201 to 1209 pass the test below; that is 9 in
        // 1210 per step, about one shot every 2.7 s at 50 steps per second.
        rnd_shoot = UnityEngine.Random.Range(0, 1210);
        direction = transform.forward;
        var distance_on_gates = Vector3.Distance(player_gates.transform.position, transform.position);
        if (Puck.freeze_players)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }

        if (Set_Position.Goalflag)
        {
            // A lerp fraction of 1 snaps straight to the start place on every step while Goalflag
            // holds.
            gameObject.transform.position = Vector3.Lerp(transform.position, opp_Startplace.transform.position, 1f);
        }


        if (!Puck.freeze_players)
        {
            if (a == 0 && Set_Position.freeze_opp == false && freeze_opp_after_shot == false)
            {
                k = 0.0001f;
                Invoke("Boost_k", 2f);
                // Example: speed_ai 0.2 × speed_a0 10 × 0.02 s = 0.04, plus 0.0001, moves 4% of
                // the remaining gap per step.
                transform.position = Vector3.Lerp(transform.position, puck.transform.position, speed_ai * speed_a0 * Time.fixedDeltaTime+k);
                gameObject.transform.LookAt(puck.transform.position);
            }
            if (a == 1 && Set_Position.freeze_opp == false && freeze_opp_after_shot == false)
            {
                // Velocity is zeroed only on the first step of state 1 and then at most once per 2
                // s.
                if (ai_speed_pos_1 == false)
                {
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                    ai_speed_pos_1 = true;
                    Invoke("Ai_speed_pos_1_off", 2f);
                }

                transform.position = Vector3.Lerp(transform.position, player.transform.position, speed_ai * speed_a1 * Time.fixedDeltaTime);
                gameObject.transform.LookAt(player.transform.position);
            }
            if (a == 2 && Set_Position.freeze_opp == false && freeze_opp_after_shot == false)
            {
                puck.gameObject.SetActive(false);
                // Velocity is cleared each step, so only the lerp moves the carrier.
                ai_rb.velocity = Vector3.zero;
                ai_rb.angularVelocity = Vector3.zero;
                gameObject.transform.LookAt(player_gates.transform.position);
                // speed_ai_brake is 0.2 for 1 s after pickup, so movement starts at a fifth of its
                // speed.
                transform.position = Vector3.Lerp(transform.position, player_gates.transform.position, speed_ai * speed_a2 * speed_ai_brake * Time.fixedDeltaTime);

                // The float range gives a 1 to 2.5 s delay; within 30 units of the gates it is
                // divided by 5, giving 0.2 to 0.5 s.
                float rnd_sec = UnityEngine.Random.Range(1, 2.5f);
                // Far from the gates a shot is a random chance; within 30 units it is scheduled as
                // soon as donottouch allows.
                if (distance_on_gates > 30f) {
                    if (rnd_shoot > 1200 && donottouch == false && ai_puck_inside == true) {
                        // donottouch blocks scheduling another shot until Donottouch_off runs, 3 s
                        // after Stop_a, or until the puck is lost.
                        donottouch = true;
                        Invoke("Stop_a", rnd_sec);
                        // Set while a shot is pending and cleared in Unfreeze_after_shoot.
                        vsdoubleshot = true;
                    }
                }
                else
                {
                    if (donottouch == false&& ai_puck_inside == true)
                    {
                        donottouch = true;
                        Invoke("Stop_a", rnd_sec/5);
                        vsdoubleshot = true;
                    }
                }

            }
            // The freezer check makes Freeze run once per freeze_opp.
            if (Set_Position.freeze_opp && freezer.activeSelf == false)
            {
                Freeze();
            }
        }

    }




    private void OnCollisionEnter(Collision col)
    {

        if (col.gameObject.tag == "Puck")
        {
            // Pickup: the puck is hidden, state 2 begins, IsShoot is cleared and the indicators
            // turn red.
            a = 2;
            col.gameObject.SetActive(false);
            ai_puck_inside = true;
            Set_Position.IsShoot = false;
            ai_master_color_1.color = new Color(1, 0, 0, 1);
            ai_master_color_2.color = new Color(1, 0, 0, 1);
            speed_ai_brake = 0.2f;
            Invoke("brake_off", 1f);
        }
       
    }
    void brake_off()
    {
        speed_ai_brake = 1f;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
                // Every player contact pushes the opponent backwards with a force of 1000.
                gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * -1f * 1000);

            // First touch while the player carries: it flashes, sets the punch flags and
            // supershot_flag. Because punch_puck is now true, the next branch fails in this same
            // call and needs a new contact after 0.1 s.
            if (first_touch_ai == false && Set_Position.puckinside && punch_puck == false && punch_nextif == false)
            {
                print("First if");
                red_screen.SetActive(true);
                Invoke("Red_screen_off", 0.1f);
                punch_puck = true;
                first_touch_ai = true;
                player_color_2.color = new Color(forcolor.color.r, forcolor.color.g, forcolor.color.b, 0);
                punch_nextif = true;
                Set_Position.supershot_flag = true;
                
            }

            // Second touch: the puck appears 10 units off in x and z and gets an impulse of power
            // along the opponent's backward direction.
            if (first_touch_ai == true && Set_Position.puckinside && punch_puck == false && punch_nextif == true)
            {
                print("Second if");
                puck.SetActive(true);
                Set_Position.puckinside = false;
                red_screen.SetActive(true);
                Invoke("Red_screen_off", 0.1f);
                first_touch_ai = false;
                player_color_1.color = new Color(forcolor.color.r, forcolor.color.g, forcolor.color.b, 0);
                punch_nextif = false;
                puck.transform.position = new Vector3(puck.transform.position.x + 10, puck.transform.position.y, puck.transform.position.z + 10);
                var direction = transform.forward * -1;
                puck.GetComponent<Rigidbody>().AddForce(direction * power, ForceMode.Impulse);
                print("Ai_add_force_1" + (direction * power).ToString());

                // Returns to chasing, or keeps carrying if the opponent still holds its own puck.
                if (ai_puck_inside == false)
                {
                    a = 0;
                }
                else
                {
                    a = 2;
                }
            }

            // While attack_timer is counting, a single contact knocks the puck out the same way
            // and clears the timer flag.
            if (attack_timer.at_work)
            {
                print("Second if");
                puck.SetActive(true);
                Set_Position.puckinside = false;
                red_screen.SetActive(true);
                Invoke("Red_screen_off", 0.1f);
                first_touch_ai = false;
                player_color_1.color = new Color(forcolor.color.r, forcolor.color.g, forcolor.color.b, 0);
                punch_nextif = false;
                puck.transform.position = new Vector3(puck.transform.position.x + 10, puck.transform.position.y, puck.transform.position.z + 10);
                var direction = transform.forward * -1;
                puck.GetComponent<Rigidbody>().AddForce(direction * power, ForceMode.Impulse);
                print("Ai_add_force_1" + (direction * power).ToString());
                attack_timer.at_work = false;
                if (ai_puck_inside == false)
                {
                    a = 0;
                }
                else
                {
                    a = 2;
                }
            }

            // If the opponent was carrying, contact knocks the puck out backwards and calls off a
            // shot it had scheduled. The opponent then returns to chasing after a 2 s pause.
            if (ai_puck_inside == true)
            {
                print("i lose the puck");
                ai_puck_inside = false;
                CancelInvoke("Stop_a");
                donottouch = false;
                ai_master_color_1.color = new Color(forcolor.color.r, forcolor.color.g, forcolor.color.b, 0);
                ai_master_color_2.color = new Color(forcolor.color.r, forcolor.color.g, forcolor.color.b, 0);
                puck.SetActive(true);
                puck.transform.position = new Vector3(puck.transform.position.x + 10, puck.transform.position.y, puck.transform.position.z + 10);
                var direction = transform.forward * -1;
                puck.GetComponent<Rigidbody>().AddForce(direction * power, ForceMode.Impulse);
                print("Ai_add_force_2" + (direction * power).ToString());
                a = 0;
                Invoke("Freeze_after_shoot", 0);
            }




        }
        
    }
    void Red_screen_off()
    {
        red_screen.SetActive(false);
        // Clearing punch_puck lets a later touch reach the second-touch branch.
        punch_puck = false;
    }
    private void Ai_speed_pos_1_off()
    {
        // Ends the 2 s window so velocity is reset again on the next step in state 1.
        ai_speed_pos_1 = false;
    }
    void Donottouch_off()
    {
        donottouch = false;
    }
    void Stop_a()
    {
        print("Stop_a is working");
        ai_puck_inside = false;
        RoboShoot = true;
        freeze_opp_after_shot = true;
        // The puck is first put at shoot_dot, 0.1 high and at rest, so the impulse alone sets its
        // motion.
        puck.transform.position = new Vector3(shoot_dot.transform.position.x, 0.1f, shoot_dot.transform.position.z);
        puck.SetActive(true);
        puck.GetComponent<Rigidbody>().velocity = Vector3.zero;
        puck.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        // Allows another shot to be scheduled 3 s later.
        Invoke("Donottouch_off", 3);
        var direction = transform.forward;
        puck.GetComponent<Rigidbody>().AddForce(direction * power/2, ForceMode.Impulse);
        print("Ai_add_force_3" + (direction * power/2).ToString());
        ai_master_color_1.color = new Color(forcolor.color.r, forcolor.color.g, forcolor.color.b, 0);
        ai_master_color_2.color = new Color(forcolor.color.r, forcolor.color.g, forcolor.color.b, 0);
        // The integer range gives 0 to 4, one value for each case.
        Shot_res = UnityEngine.Random.Range(0, 5);
        switch(Shot_res)
        {
            case 0:
                
                // Lerps from the opponent, not from shoot_dot, and replaces the position set
                // above; e.g. speed_puck_res 5 × 0.02 = 0.1 puts the puck 10% of the way to the
                // point.
                puck.transform.position = Vector3.Lerp(transform.position, shot_result_1.transform.position, speed_puck_res * Time.fixedDeltaTime);
                print("dot1");
                break;
            case 1:
                
                puck.transform.position = Vector3.Lerp(transform.position, shot_result_2.transform.position, speed_puck_res * Time.fixedDeltaTime);
                print("dot2");
                break;
            case 2:
                
                puck.transform.position = Vector3.Lerp(transform.position, shot_result_3.transform.position, speed_puck_res * Time.fixedDeltaTime);
                print("dot3");
                break;
            case 3:
                
                puck.transform.position = Vector3.Lerp(transform.position, shot_result_4.transform.position, speed_puck_res * Time.fixedDeltaTime);
                print("dot4");
                break;
            case 4:
                
                puck.transform.position = Vector3.Lerp(transform.position, shot_result_5.transform.position, speed_puck_res * Time.fixedDeltaTime);
                print("dot5");
                break;

        }


        // Holds the opponent for 2 s, then it returns to state 0.
        Freeze_after_shoot();
    }
    public void Freeze()
    {
        // Saves velocities, shows freezer and stops the body for 3 s; FixedUpdate calls it when
        // Set_Position.freeze_opp is set.
        oldspeed = gameObject.GetComponent<Rigidbody>().velocity;
        oldspeed_angular = gameObject.GetComponent<Rigidbody>().angularVelocity;
        freezer.SetActive(true);
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        Invoke("Unfreeze", 3f);
    }
    public void Freeze_after_shoot()
    {
        // Setting freeze_opp_after_shot stops every state branch in FixedUpdate until
        // Unfreeze_after_shoot runs 2 s later.
        freeze_opp_after_shot = true;
        oldspeed = gameObject.GetComponent<Rigidbody>().velocity;
        oldspeed_angular = gameObject.GetComponent<Rigidbody>().angularVelocity;
        gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
        gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        Invoke("Unfreeze_after_shoot", 2f);
    }
    public void Unfreeze_after_shoot()
    {
        freeze_opp_after_shot = false;
        gameObject.GetComponent<Rigidbody>().velocity = oldspeed;
        gameObject.GetComponent<Rigidbody>().angularVelocity = oldspeed_angular;
        vsdoubleshot = false;
        // Clears vsdoubleshot, restores the saved velocities and returns to chasing the puck.
        a = 0;
    }
    void ressurrect()
    {
        a = 0;
    }
    void Unfreeze()
    {
        // Clears the shared flag, so FixedUpdate stops calling Freeze and movement resumes.
        Set_Position.freeze_opp = false;
        gameObject.GetComponent<Rigidbody>().velocity = oldspeed;
        gameObject.GetComponent<Rigidbody>().angularVelocity = oldspeed_angular;
        freezer.SetActive(false);
    }

    void Boost_k()
    {
        // Raises k only if the opponent is still chasing the puck when the 2 s delay ends.
        if (a == 0)
        {
            print("k=1 now");
            k = 0.1f;
        }
    }
    void Go_down_buddy()
    {
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.2f, gameObject.transform.position.z);
    }
}
