/*
 * Player-count screen: each count button sets GameData.ActivePlayers and highlights itself, and
 * Start, enabled only after a choice, switches to the game screen and loads GameScene, whose
 * GameManager reads that count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UISetup : UIBaseScreen
{
    [SerializeField]
    private Button[] playerAmountBtn;
    [SerializeField]
    private Button startBtn, backBtn;

    protected override void OnAwake()
    {
        if(backBtn != null)
        {
            backBtn.onClick.AddListener(OnBack);
        }

        for (int i = 0; i < playerAmountBtn.Length; i++)
        {
            // A per-iteration copy so each listener keeps its own index; the for loop variable
            // itself is shared.
            var copy = i;
            var btn = playerAmountBtn[copy];
            if (btn == null)
                continue;
            btn.onClick.AddListener(() => OnPlayerAmount(copy));
        }

        if (startBtn == null)
            return;

        startBtn.onClick.AddListener(OnStart);
    }
    private void OnEnable()
    {
        ToggleStartButton(false);
        // -1 matches no button, so every choice is dimmed each time the screen opens.
        TogglePlayersPlayingColor(-1);
    }


    void OnPlayerAmount(int amount)
    {
        // Buttons are zero-based: the third button (index 2) means 3 players.
        GameData.ActivePlayers = amount + 1;
        ToggleStartButton(true);
        TogglePlayersPlayingColor(amount);
    }

    void OnBack()
    {
        UIManager.Instance.Show<UIMainMenu>();
    }

    void OnStart()
    {
        // UIManager persists across the load, so this screen choice carries into GameScene.
        UIManager.Instance.Show<UIGame>();
        SceneManager.LoadScene("GameScene");
    }

    void ToggleStartButton(bool isEnabled) {
        if (startBtn != null)
        {
            startBtn.GetComponent<Image>().color = isEnabled ? new Color(1f, 1f, 1f, 1f) : new Color(0f, 0f, 0f, 1f);
            startBtn.enabled = isEnabled;
        }
    }

    void TogglePlayersPlayingColor(int index) {
        for (int i = 0; i < playerAmountBtn.Length; i++)
        {
            playerAmountBtn[i].image.color = i == index ? new Color(1f, 1f, 1f, 1f) : new Color(1f, 1f, 1f, .35f);
        }
    }

}
