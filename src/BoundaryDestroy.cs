using UnityEngine;
/// <summary>
/// Destroy the objects if the object collides with the boundary
/// </summary>
public class BoundaryDestroy : MonoBehaviour
{
    private void OnTriggerExit(Collider other)
    {
        // Anything that leaves the boundary trigger is destroyed.
        Destroy(other.gameObject);
    }
    private void OnTriggerEnter(Collider other)
    {
       // On entry the whole hierarchy is destroyed via the root, not just the colliding child.
       Destroy(other.gameObject.transform.root.gameObject);
    }
}
