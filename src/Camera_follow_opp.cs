using UnityEngine;

public class Camera_follow_opp : MonoBehaviour
{
    public GameObject robot;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only rotates towards the robot. The camera position is left unchanged.
        gameObject.transform.LookAt(robot.transform.position);
    }
}
