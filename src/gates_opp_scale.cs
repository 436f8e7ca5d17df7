using UnityEngine;

/// <summary>
/// Holds coll and szz as fields and does nothing itself.
/// </summary>
public class gates_opp_scale : MonoBehaviour
{
    public GameObject coll;
    public float szz;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
