/*
 * Draws a blue wire sphere of explosionRadius around the object while it is selected in the
 * editor.
 */
using UnityEngine;

public class DebugDisplaySphere : MonoBehaviour
{
    public float explosionRadius = 1;

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, explosionRadius);
    } 
}
