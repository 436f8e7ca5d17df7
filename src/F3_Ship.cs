using UnityEngine;

public class F3_Ship : MonoBehaviour
{
    public float speed_ship = 0.3f;
    public GameObject f3_ship_startplace, ship, f3_ship_finishplace;
    public static bool letsflight;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Eases towards the finish place. For example, 0.3 × a 0.02 s frame covers 0.6% of the
        // remaining distance, so it slows near the end.
        transform.position = Vector3.Slerp(transform.position, f3_ship_finishplace.transform.position, speed_ship*Time.deltaTime);
        gameObject.transform.LookAt(f3_ship_finishplace.transform.position);
    }
}
