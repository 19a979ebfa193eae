/*
 * Keeps one screen of each UIBaseScreen type open at a time across scene loads. On Awake it
 * registers child screens by type and hides them; Start opens the main menu in build scene 0 or
 * the game screen in scene 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : Singleton<UIManager>
{
    private UIBaseScreen currentScreen;
    private Dictionary<Type, UIBaseScreen> screens = new Dictionary<Type, UIBaseScreen>();

    protected override void OnAwake()
    {
        DontDestroyOnLoad(gameObject);

        SetScreens();
    }

    void SetScreens()
    {
        // Without includeInactive this finds only screens on active objects, and Add throws if two
        // screens share a type.
        var allScreens = GetComponentsInChildren<UIBaseScreen>();
        foreach (UIBaseScreen uiScreen in allScreens)
        {
            screens.Add(uiScreen.GetType(), uiScreen);
            uiScreen.gameObject.SetActive(false);
        }
    }

    public void Show<T>() where T : UIBaseScreen
    {
        if (currentScreen != null)
            currentScreen.Close();

        if (!screens.ContainsKey(typeof(T)))
            return;

        currentScreen = screens[typeof(T)];
        currentScreen.Open();
    }

    private void Start()
    {
        switch (SceneManager.GetActiveScene().buildIndex)
        {
            case 0:
                Show<UIMainMenu>();
                break;
            case 1:
                Show<UIGame>();
                break;
            default:
                break;
        }
    }
}
