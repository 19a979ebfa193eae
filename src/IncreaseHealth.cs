/*
 * A pickup that restores one hp to a colliding player, capped at the maximum, then removes itself.
 */
using UnityEngine;

public class IncreaseHealth : MonoBehaviour
{
    private void OnCollisionEnter(Collision col)
    {
        // Matches the name GameManager gives spawned players.
        if (col.gameObject.name == "Player")
        {
            PlayerController p = col.gameObject.GetComponent<PlayerController>();
            p.currentHp += 1;
            if (p.currentHp > p.hp)
            {
                p.currentHp = p.hp;
            }
            Destroy(gameObject);
    
        }
    }
}
