/*
 * Loops a ship-firing effect: 1 s after start Shot shows the shot, explosion and fire objects, and
 * 1 s later No_Shot hides them, hides Shooted too and schedules the next Shot.
 */
using UnityEngine;

public class Fight_ships : MonoBehaviour
{
    public GameObject Ship_shot,Explo_death_star,Fire_in_the_hole,Shooted;
    float rnd_shoot;
    // Start is called before the first frame update
    void Start()
    {
        Ship_shot.gameObject.SetActive(false);
        Shooted.gameObject.SetActive(false);
        Fire_in_the_hole.gameObject.SetActive(false);
        Explo_death_star.gameObject.SetActive(false);
        Invoke("Shot", 1f);

    }
    void Shot()
    {
        Ship_shot.gameObject.SetActive(true);

        Explo_death_star.gameObject.SetActive(true);
        Invoke("No_Shot", 1f);
        Fire_in_the_hole.gameObject.SetActive(true);
    }
    void No_Shot()
    {
        Ship_shot.gameObject.SetActive(false);
        Shooted.gameObject.SetActive(false);
        Explo_death_star.gameObject.SetActive(false);
        Fire_in_the_hole.gameObject.SetActive(false);
        Invoke("Shot", rnd_shoot);
    }
    // Update is called once per frame
    void Update()
    {
        // Sampled every frame, so the pause before the next shot is 3 to 5 s.
        rnd_shoot = UnityEngine.Random.Range(3f, 5f);
    }
}
