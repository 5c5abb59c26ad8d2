using UnityEngine;

public class Test_2 : MonoBehaviour
{
    public Transform myOwner;
    public RectTransform myRect;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the UI rect over the owner by converting its position to screen pixels every
        // frame.
        Vector2 screenPos = Camera.main.WorldToScreenPoint(myOwner.transform.localPosition);

        myRect.transform.position = screenPos;
    }
}
