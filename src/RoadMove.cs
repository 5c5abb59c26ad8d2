using UnityEngine;

/// <summary>
/// Scrolls this renderer's texture; the offset follows elapsed game time.
/// </summary>
public class RoadMove : MonoBehaviour {
    public float speed;
    Vector2 Offset;
    // Start is called before the first frame update
    void Start() {

    }
    // Update is called once per frame
    void Update() {
        // The offset grows by speed per second along y, so the scroll never stops.
        Offset = new Vector2(0, Time.time * speed);
        GetComponent<Renderer>().material.mainTextureOffset = Offset;
    }
}
