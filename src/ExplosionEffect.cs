using UnityEngine;

public class ExplosionEffect : MonoBehaviour
{
    public GameObject Shatters;

    public float ExplosionForce;

    public float ExplosionRadius;

    public GameObject ExplosionPos;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Force is added every frame, not once, so the push keeps acting while this component is
        // enabled.
        Shatters.GetComponent<Rigidbody>().AddExplosionForce(ExplosionForce, ExplosionPos.transform.position, ExplosionRadius);
        
    }
}
