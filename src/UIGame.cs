/*
 * In-game screen with no setup; its type is the key that UIManager.Show<UIGame> uses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIGame : UIBaseScreen
{

    protected override void OnAwake()
    {

    }
}
