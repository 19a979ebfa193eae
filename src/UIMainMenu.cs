/*
 * Main menu: Play switches UIManager to the setup screen and Quit exits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : UIBaseScreen
{
	[SerializeField]
	private Button playBtn, quitBtn;
	protected override void OnAwake()
	{
        playBtn.onClick.AddListener(OnPlay);
        quitBtn.onClick.AddListener(OnQuit);
	}

	private void OnPlay()
	{
        UIManager.Instance.Show<UISetup>();
	}


    void OnQuit() {
        Application.Quit();
    }
}
