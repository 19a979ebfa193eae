/*
 * Gives the player a short burst of force in its current movement direction, followed by a
 * cooldown. ActivateDash starts the Dashing coroutine only while canDash is true; IsDashing, read
 * by PlayerController, suspends normal movement so the burst is not overwritten, and the trail
 * shows while it lasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dash : MonoBehaviour
{
    private bool canDash = true;
    private float cooldownTimer = 2f;
    private float dashForce = 75f;
    private float dashDuration = .25f;
    public bool IsDashing { get; set; }
    private PlayerController player;
    private Coroutine dashCo;
    private TrailRenderer trail;

    private void Awake()
    {
        player = GetComponent<PlayerController>();
        trail = GetComponent<TrailRenderer>();
        trail.enabled = false;
    }

    private void OnDisable()
    {
        IsDashing = false;
        trail.enabled = false;
        canDash = true;
    }

    public void ActivateDash() {
        if (canDash)
        {
            DashCoSafetyWrapper();
        }
    }

    private void DashCoSafetyWrapper()
    {
        if (dashCo != null)
            StopCoroutine(dashCo);
        dashCo = StartCoroutine(Dashing());
    }

    private IEnumerator Dashing()
    {
        trail.enabled = true;
        IsDashing = true;
        canDash = false;
        float timeLeft = dashDuration;
        // The direction is fixed at the start; force is added every frame for 0.25 s, then the
        // coroutine waits 2 s more before canDash returns.
        Vector3 dir = new Vector3(player.controlInputs.InputVector.x, 0f, player.controlInputs.InputVector.y);
        while (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            player.rigidBody.AddForce(dir * dashForce);
            yield return null;
        }
        IsDashing = false;
        trail.enabled = false;
        yield return new WaitForSeconds(cooldownTimer);
        canDash = true;
    }
}
