/*
 * Drives a BaseUnit from one player's ControlInputs each frame: moving, attacking, dashing and
 * dying on a fall. GameManager calls InitPlayer right after Instantiate, before Start runs, which
 * matters because Start passes PlayerId to InitControls and InitPlayer creates the health bar
 * BaseUnit uses.
 */
using UnityEngine;

public class PlayerController : BaseUnit
{
    public ControlInputs controlInputs;
    public int PlayerId { get; private set; }
    public Color PlayerColor { get; private set; }
    private int score;
    public HealthBar healthBarPrefab;
    public BobAnimateController bobController;

    public void InitPlayer(int playerIndex, Color color)
    {
        PlayerId = playerIndex;
        PlayerColor = color;
        GetComponent<Renderer>().material.color = color;
        healthBar = Instantiate(healthBarPrefab, transform.position, healthBarPrefab.transform.rotation);
        healthBar.SetPlayer(this, color);
        bobController = GetComponentInChildren<BobAnimateController>();
    }

    void Start()
    {
        SetPlayerControls();
    }

    private void SetPlayerControls()
    {
        controlInputs = GetComponent<ControlInputs>();
        controlInputs.InitControls(PlayerId);
    }

    void Update()
    {
        if (!IsDead)
        {
            // Skipped while dashing so the dash force is not replaced by a set velocity.
            if (controlInputs.IsReady && !dashAbility.IsDashing)
            {
                Move(controlInputs.InputVector.x, controlInputs.InputVector.y);
            }

            if (controlInputs.RightTriggerPressed)
            {
                // Starting a burst needs a stick axis past 0.8, though Attack keeps firing while
                // the stick is merely off center.
                if (Mathf.Abs(controlInputs.RightJoystickInputVector.y) > .8f || Mathf.Abs(controlInputs.RightJoystickInputVector.x) > .8f)
                {
                    attackAbility.ActivateAttack();
                }
            }

            if (controlInputs.LeftTriggerPressed && controlInputs.InputVector != Vector2.zero)
            {
                dashAbility.ActivateDash();
            }
            CheckFall();
        }
    }

    void CheckFall()
    {
        // Falling below y = -10 costs a life; a respawn puts the unit back at y = 10.
        if (transform.position.y < -10f)
        {
            OnDeath();
        }
    }
}
