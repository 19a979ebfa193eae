/*
 * Runs a capture zone that players take by standing in it alone. percentToOwned, shown on the
 * meter, moves by a rate per second times Time.deltaTime: a lone capturer raises it at 0.75 and
 * owns the home at 1, while an intruder with the owner away drains it at 0.35 and frees the home
 * at 0. Trigger enter and exit keep the head count and the capturer and owner flags these rules
 * read; ownership changes recolor the home and ask GameManager whether one player holds every
 * home.
 */
using UnityEngine;
using UnityEngine.UI;

public class Home : MonoBehaviour
{
    public PlayerController OwningPlayer { get; private set; }
    public bool IsOwned { get; private set; }
    private PlayerController attemptingToCapturePlayer;
    private bool isCapturingPlayerOnProperty;
    [SerializeField]
    private HomeOwnershipMeter meterFill;
    public bool isOwnerOnProperty;
    public int amountOfPlayersOnProperty;
    private float percentToOwned;
    private float notOwnedAndNoCapturePlayerTick = 1f;
    private float notOwnedAndButCapturePlayerTick = .75f;
    private float notBeingCapturedButOwnedTick = .5f;
    private float ownedTickOnStay = .35f;

    private void Update()
    {
        // Runs only when neither the owner nor a capturer is inside: unowned progress decays at 1
        // per second, so 0.6 empties in 0.6 s, and an owned home refills toward 1 at 0.5 per
        // second.
        if (!isOwnerOnProperty && !isCapturingPlayerOnProperty)
        {
            if (percentToOwned > 0f && !IsOwned)
            {
                AdjustPercentToOwned(-notOwnedAndNoCapturePlayerTick);
            }
            else if (percentToOwned < 1f && IsOwned)
            {
                AdjustPercentToOwned(notBeingCapturedButOwnedTick);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<PlayerController>())
        {
            PlayerController player = other.gameObject.GetComponent<PlayerController>();
            amountOfPlayersOnProperty++;
            // The count is clamped to the number of players so repeated enters cannot push it past
            // ActivePlayers.
            if (amountOfPlayersOnProperty > GameData.ActivePlayers)
                amountOfPlayersOnProperty = GameData.ActivePlayers;
            // Only the first player to enter, or the same one again, becomes the capturer; the owner
            // never does.
            if ((attemptingToCapturePlayer == null || attemptingToCapturePlayer == player) && OwningPlayer != player)
            {
                isCapturingPlayerOnProperty = true;
                ChangeAttemptingToCapturePlayer(player);
            }
            if (OwningPlayer == player)
                isOwnerOnProperty = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.GetComponent<PlayerController>())
        { 
            if (other.gameObject.GetComponent<PlayerController>() == attemptingToCapturePlayer)
            {
                isCapturingPlayerOnProperty = false;
                attemptingToCapturePlayer = null;
            }
            if (other.gameObject.GetComponent<PlayerController>() == OwningPlayer)
            {
                isOwnerOnProperty = false;
            }
            amountOfPlayersOnProperty--;
            if (amountOfPlayersOnProperty < 0)
                amountOfPlayersOnProperty = 0;

        }

    }

    private void OnTriggerStay(Collider other)
    {
        // Called for each player collider every physics step, so with two intruders the drain
        // below is applied twice per step.
        if (other.gameObject.GetComponent<PlayerController>())
        {
            PlayerController player = other.gameObject.GetComponent<PlayerController>();
            if (OwningPlayer == attemptingToCapturePlayer)
            {
                attemptingToCapturePlayer = null;
            }
            if (IsOwned)
            {
                if (!isOwnerOnProperty && percentToOwned > 0f)
                {
                    // A lone intruder is recorded as the capturer; with more players inside the
                    // drain still applies but no capturer is set.
                    if (amountOfPlayersOnProperty == 1) 
                    {
                        attemptingToCapturePlayer = player;
                        isCapturingPlayerOnProperty = true;
                    }
                    // From full, one intruder draining at 0.35 per second frees the home after
                    // about 2.9 s.
                    AdjustPercentToOwned(-ownedTickOnStay);
                    if (percentToOwned <= 0f)
                    {
                        ChangeOwnership(null);
                    }
                }
                else if (isOwnerOnProperty && percentToOwned <= 1f && amountOfPlayersOnProperty == 1)
                {
                    // An owner standing alone pushes progress back up at the same 0.35 rate.
                    AdjustPercentToOwned(ownedTickOnStay);
                }

            }
            else if (amountOfPlayersOnProperty == 1)
            {
                // With the home unowned and one player inside, the first player present is made
                // the capturer.
                if (attemptingToCapturePlayer == null)
                {
                    if (OwningPlayer != player)
                    {
                        ChangeAttemptingToCapturePlayer(player);
                        isCapturingPlayerOnProperty = true;
                    }
                }
                else if (attemptingToCapturePlayer == player && percentToOwned < 1f)
                {
                    isCapturingPlayerOnProperty = true;
                    // IsOwned is false in this branch, so the tick is 0.75: from 0, ownership
                    // takes about 1.33 s.
                    var tick = IsOwned ? ownedTickOnStay : notOwnedAndButCapturePlayerTick;
                    AdjustPercentToOwned(tick);
                    if (percentToOwned >= 1f)
                    {
                        ChangeOwnership(player);
                    }
                }
                else if (attemptingToCapturePlayer != player && percentToOwned <= 0f && !isCapturingPlayerOnProperty && OwningPlayer != player)
                {
                    // Takes over the capture from a different recorded capturer only after
                    // progress has fallen to 0 and no one is capturing.
                    isCapturingPlayerOnProperty = true;
                    ChangeAttemptingToCapturePlayer(player);
                }
            }
        }
    }

    private void AdjustPercentToOwned(float increment)
    {
        percentToOwned += increment * Time.deltaTime;
        meterFill.AdjustFillMeter(percentToOwned);
    }

    private void ChangeOwnership(PlayerController player)
    {
        // Passing null releases the home: flags cleared, progress 0, color white, and no win
        // check.
        IsOwned = player != null;
        isOwnerOnProperty = player != null;
        percentToOwned = player != null ? 1 : 0;
        isCapturingPlayerOnProperty = false;
        attemptingToCapturePlayer = null;
        OwningPlayer = player;
        GetComponent<MeshRenderer>().material.color = player != null ? player.PlayerColor : Color.white;
        if (player != null)
            GameManager.Instance.AreAllHomesOwnedByOnePlayer(player);
    }

    private void ChangeAttemptingToCapturePlayer(PlayerController player)
    {
        attemptingToCapturePlayer = player;
        // Only an unowned home recolors its meter for the capturer.
        if (OwningPlayer == null)
        {
            var diskColor = player != null ? player.PlayerColor : Color.white;
            meterFill.ChangeMeterColorOnOwnership(diskColor);
        }
    }
}
