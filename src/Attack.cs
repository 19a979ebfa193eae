/*
 * Fires bullets toward the right stick while the right trigger is held. ActivateAttack starts a
 * single Attacking coroutine, which spawns a Bullet whenever the stick is off center, waits
 * attackCooldown, and clears attackCo when the trigger is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Attack : MonoBehaviour
{
    [SerializeField]
    private Bullet bulletPrefab;
    private PlayerController player;
    private bool IsAttacking { get; set; }
    private Coroutine attackCo;
    private float attackCooldown = 0.5f;
    private bool canAttack = true;


    private void Awake()
    {
        player = GetComponent<PlayerController>();
    }

    private void OnDisable()
    {
        // Deactivation stops coroutines; dropping the stale handle lets ActivateAttack start a new
        // burst later.
        attackCo = null;
    }

    public void ActivateAttack()
    {
        if (canAttack && attackCo == null)
            attackCo = StartCoroutine(Attacking());
    }

    private IEnumerator Attacking()
    {
        IsAttacking = true;
        while (player.controlInputs.RightTriggerPressed)
        {
            if (player.controlInputs.RightJoystickInputVector != Vector2.zero)
            {
                SpawnBullet();
            }
            // At 0.5 s per loop, a held trigger fires at most two shots per second.
            yield return new WaitForSeconds(attackCooldown);
        }
        IsAttacking = false;
        attackCo = null;
    }

    private void SpawnBullet()
    {
        var bullet = Instantiate(bulletPrefab, transform.position, transform.rotation);
        bullet.InitBullet(player, player.controlInputs.RightJoystickInputVector);
    }

}
