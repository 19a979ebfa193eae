/*
 * Moves a fired bullet straight along its direction each frame and damages the first player it
 * enters other than its shooter; it is destroyed on that hit or once no camera renders it.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private PlayerController shooter;
    private float shootForce = 8.5f;
    private int damage = 1;
    private Vector3 direction;
    private bool isActivated;

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    public void InitBullet(PlayerController player, Vector3 dir) {
        shooter = player;
        // Stick y maps to -z; the vector is not normalized, so a stick at (1, 0) moves the bullet
        // 8.5 units per second.
        direction = new Vector3(dir.x, 0f, -dir.y);
        isActivated = true;
    }

    private void Update()
    {
        if(isActivated)
            transform.position += direction * Time.deltaTime * shootForce;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<PlayerController>())
        {
            PlayerController target = other.gameObject.GetComponent<PlayerController>();
            if (target != shooter)
            {
                other.gameObject.GetComponent<ITarget>().OnHit(damage);
                Destroy(gameObject);
            }
        }
    }
}
