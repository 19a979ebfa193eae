/*
 * Shows a player's remaining health as a colored fill that follows the player 0.4 units below it
 * while alive.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Image bar;
    PlayerController host;
    private bool isReady;

    public void SetPlayer(PlayerController _host, Color color) {
        host = _host;
        isReady = true;
        bar.color = color;
    }

    private void Update()
    {

        if (isReady && host != null)
        {
            if (!host.IsDead)
                transform.position = new Vector3(host.transform.position.x, host.transform.position.y - .4f, host.transform.position.z);
        }
    }

    public void AdjustHealthBar(int hpLeft, int maxHp)
    {
        // The float cast avoids integer division: 2 of 3 hp fills 0.67 rather than 0.
        bar.fillAmount = (float)hpLeft / maxHp;
    }

}
