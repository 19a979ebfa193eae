/*
 * Base for menu screens: Awake centers the screen in its canvas and then runs the subclass
 * OnAwake, while Open and Close toggle the object.
 */
using UnityEngine;

public abstract class UIBaseScreen : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
    public void Close()
    {
        gameObject.SetActive(false);
    }

    private void Awake()
    {
        CenterScreenInCanvas();
        OnAwake();
    }

    void CenterScreenInCanvas()
    {
        GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    protected abstract void OnAwake();
}
