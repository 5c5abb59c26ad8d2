using UnityEngine;

public class TestRotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves right 10 units per second while turning -90 degrees per second around y.
        transform.position += Vector3.right * 10 * Time.deltaTime ;
        transform.Rotate(0, -90 * Time.deltaTime, 0);
    }
}
