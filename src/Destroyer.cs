using UnityEngine;
public class Destroyer : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Only a collider tagged "bullettag" destroys this object; other collisions are ignored.
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "bullettag")
        {
       
            Destroy(gameObject);
        }
    }
}
