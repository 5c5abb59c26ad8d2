/*
 * Aims the object at the mouse pointer each frame by rotating it about z.
 */
using UnityEngine;

public class New_Gunrotate : MonoBehaviour {
   
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
      
        Vector3 mousePos = Input.mousePosition;

        Vector3 currentGunPos = Camera.main.WorldToScreenPoint(transform.localPosition);


        Vector2 dir = new Vector2(mousePos.x - currentGunPos.x, mousePos.y - currentGunPos.y);

        // Atan2 gives -180 to 180 degrees; a pointer straight above the gun gives 90.
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.Euler(0f, 0f, angle);
        
    }
}
