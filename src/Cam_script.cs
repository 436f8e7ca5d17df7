using UnityEngine;

public class Cam_script: MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps only yaw, zeroing pitch and roll every frame so the view stays level.
        transform.rotation = Quaternion.Euler(0, gameObject.transform.rotation.eulerAngles.y, 0);

    }
}
