/*
 * Displays a home's capture progress as the fill amount and capturer color of a UI image, driven
 * by Home.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeOwnershipMeter : MonoBehaviour
{
    [SerializeField]
    private Image fillBarImage;

    public void ChangeMeterColorOnOwnership(Color color) {
        fillBarImage.color = color;
    }

    public void AdjustFillMeter(float fill) {
        fillBarImage.fillAmount = fill;
    }
}
