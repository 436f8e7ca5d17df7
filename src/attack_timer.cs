/*
 * Runs a 5 s countdown while Set_Position.puckinside shows the player carrying the puck and
 * displays the whole seconds left. When the count runs out, T0 releases the puck near
 * puck_position and pushes it along the player's facing. Losing the puck earlier hides the text
 * and resets the count to 5. The static at_work, true while counting, lets Ai_with_timer knock the
 * puck out with a single touch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class attack_timer : MonoBehaviour
{
    public GameObject puck, player, red_screen,puck_position;
    public Image player_color_1, player_color_2;
    public Text attack_timer_text;
    public Text forcolor;
    public static bool at_work;
    public static bool call_timer;
    public bool sminus;
    float s = 5;
    public static bool shooted;
    int sint;
    // Start is called before the first frame update
    void Start()
    {
        attack_timer_text.gameObject.SetActive(false);
        red_screen.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Rounds up, so s = 4.3 shows 5 and s = 0.2 shows 1; it is read before the decrement, so
        // T0 runs on the frame after s drops to zero or below.
        sint = (int)System.Math.Ceiling(s);
        print("s:"+s.ToString());
        print("sint:" + sint.ToString());
        print("call_timer:" + call_timer.ToString());
        print("puckinside:" + Set_Position.puckinside.ToString());
        attack_timer_text.text = sint.ToString();
            if (Set_Position.puckinside)
            {
             attack_timer_text.gameObject.SetActive(true);
             at_work = true;
             s -= Time.deltaTime;
                if (sint == 0)
                {
                    T0();
                }
            }
            else
            {
                attack_timer_text.gameObject.SetActive(false);
                call_timer = false;
                at_work = false;
                s = 5;
            }
    }

    void T0()
    {
        print("T0 is working");
        attack_timer_text.gameObject.SetActive(false);
        print("Time is gone");
        puck.SetActive(true);
        // Placed 10 units off in x and z with its velocity cleared, so the impulse of power, 50 at
        // the default, sets its motion.
        puck.transform.position = new Vector3(puck_position.transform.position.x + 10, puck_position.transform.position.y, puck_position.transform.position.z + 10);
        puck.GetComponent<Rigidbody>().velocity = Vector3.zero;
        puck.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        // With puckinside false, the next Update hides the text, clears at_work and resets s.
        Set_Position.puckinside = false;
        red_screen.SetActive(true);
        Invoke("Red_screen_off", 0.05f);
        player_color_1.color = new Color(forcolor.color.r, forcolor.color.g, forcolor.color.b, 0);
        player_color_2.color = new Color(forcolor.color.r, forcolor.color.g, forcolor.color.b, 0);
        var direction = player.transform.forward;
        puck.GetComponent<Rigidbody>().AddForce(direction * Ai_with_timer.power, ForceMode.Impulse);
        print("att_timer_add_force_1" + (direction * Ai_with_timer.power).ToString());
        attack_timer_text.gameObject.SetActive(false);
        s = 5;
    }

    void Red_screen_off()
    {
        red_screen.SetActive(false);
        // Also clears Ai_with_timer.punch_puck, which re-opens the opponent's second-touch branch.
        Ai_with_timer.punch_puck = false;
    }
}
