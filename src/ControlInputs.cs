/*
 * Reads one player's axes each frame and exposes movement, right-stick aim and trigger states to
 * PlayerController, Dash and Attack. Nothing is read until InitControls sets IsReady; it picks
 * per-player axis names, and the triggers are turned into held flags with hysteresis.
 */
using UnityEngine;

public class ControlInputs : MonoBehaviour
{
    /// <summary>
    /// This script reads the inputs from the user and exposes them to the classes that use them
    /// </summary>
    private string horizontalInput = "Horizontal";
    private string verticalInput = "Vertical";
    private string rightHorizontalInput = "Joy X";
    private string rightVerticalInput = "Joy Y";
    private string rightTriggerInput = "RightTrigger";
    private string leftTriggerInput = "LeftTrigger";
    private int playerId;
    public bool IsReady { get; private set; }
    public Vector2 InputVector { get; private set; }
    public Vector2 RightJoystickInputVector { get; private set; }
    public bool RightTriggerPressed { get; set; }
    public bool LeftTriggerPressed { get; set; }

    public void InitControls(int _playerId) {
        // Index 0 becomes 1, so the first player reads axes such as Horizontal1; when no joystick
        // is connected the unsuffixed names are kept and shared by every player.
        _playerId++;
        playerId = _playerId;
        if (Input.GetJoystickNames().Length > 0)
        {
            horizontalInput = horizontalInput + _playerId;
            verticalInput = verticalInput + _playerId;
            rightHorizontalInput = rightHorizontalInput + _playerId;
            rightVerticalInput = rightVerticalInput + _playerId;
            rightTriggerInput = rightTriggerInput + _playerId;
            leftTriggerInput = leftTriggerInput + _playerId;
        }
        IsReady = true;
    }

    void Update()
    {
        // update the inputs every frame once the controls are ready
        if (IsReady)
        {
            // get the movement direction from the left joystick
            InputVector = new Vector2(Input.GetAxisRaw(horizontalInput), Input.GetAxisRaw(verticalInput));
            // Movement uses raw axes with no smoothing, while aim uses the smoothed GetAxis
            // values.
            RightJoystickInputVector = new Vector2(Input.GetAxis(rightHorizontalInput), Input.GetAxis(rightVerticalInput));
            CheckTriggers();
        }
    }

    private void CheckTriggers() {
        // Press above 0.5, release below 0.35: a trigger at 0.4 keeps its previous state, so a
        // value wavering around one threshold does not toggle the flag.
        if (RightTriggerPressed == false && Input.GetAxis(rightTriggerInput) > .5f)
            RightTriggerPressed = true;
        else if (Input.GetAxis(rightTriggerInput) < .35f)
            RightTriggerPressed = false;

        if (LeftTriggerPressed == false && Input.GetAxis(leftTriggerInput) > 0.5f)
            LeftTriggerPressed = true;
        else if (Input.GetAxis(leftTriggerInput) < .35f)
            LeftTriggerPressed = false;
    }

}
