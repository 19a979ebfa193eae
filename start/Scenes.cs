// The game's two scenes, built in code with the objects and serialized fields that the scripts of
// src/ expect, as their scene files would hold them (scene files are not written).
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // 0: a canvas with the UI manager and its three screens.
    public static void Menu()
    {
        var canvas = Make("Canvas");
        Add<UIManager>(canvas);
        var mainMenu = Screen("MainMenu", canvas);
        Add<UIMainMenu>(mainMenu, "playBtn", MakeButton("Play", mainMenu), "quitBtn", MakeButton("Quit", mainMenu));
        var setup = Screen("Setup", canvas);
        var counts = new[] { MakeButton("1P", setup), MakeButton("2P", setup), MakeButton("3P", setup), MakeButton("4P", setup) };
        Add<UISetup>(setup, "playerAmountBtn", counts, "startBtn", MakeButton("Start", setup), "backBtn", MakeButton("Back", setup));
        Add<UIGame>(Screen("Game", canvas));
    }

    // 1, "GameScene": a 16 by 16 floor with its top at y = 0, seen whole by the camera; players are
    // 1 unit cubes, homes 2 by 2 triggers.
    public static void Game()
    {
        var bullet = Prefab("Bullet");
        Add<BoxCollider>(bullet, "isTrigger", true, "size", new Vector3(.3f, .3f, .3f));
        Add<MeshRenderer>(bullet);

        var healthBar = Prefab("HealthBar");
        Add<HealthBar>(healthBar, "bar", Add<Image>(healthBar));

        var player = Prefab("Player");
        Add<Rigidbody>(player);
        Add<BoxCollider>(player);
        Add<MeshRenderer>(player);
        Add<TrailRenderer>(player);
        Add<ControlInputs>(player);
        Add<Dash>(player);
        Add<Attack>(player, "bulletPrefab", Add<Bullet>(bullet));
        var playerController = Add<PlayerController>(player, "healthBarPrefab", healthBar.GetComponent<HealthBar>());
        var model = Make("Model", player);
        Add<Animator>(model);
        Add<BobAnimateController>(model);
        Add<BobScript>(model, "hatObject", Make("Hat", model, 0, 1, 0), "capObject", Make("Cap", model, 0, 1, 0));

        var home = Prefab("Home");
        Add<BoxCollider>(home, "isTrigger", true, "size", new Vector3(2, 1, 2));
        Add<MeshRenderer>(home);
        var meter = Make("Meter", home, 0, 1, 0);
        var fill = Add<Image>(meter, "fill", 0f);
        var homeScript = Add<Home>(home, "meterFill", Add<HomeOwnershipMeter>(meter, "fillBarImage", fill));

        Add<GameManager>(Make("GameManager"), "playerPrefab", playerController, "homePrefab", homeScript,
            "playerSpawnPosition", new[] { Spot("PlayerSpawn1", -3, .5f, -3), Spot("PlayerSpawn2", 3, .5f, -3), Spot("PlayerSpawn3", -3, .5f, 3), Spot("PlayerSpawn4", 3, .5f, 3) },
            "homeSpawnPosition", new[] { Spot("HomeSpawn1", -5, 0, 0), Spot("HomeSpawn2", 0, 0, 0), Spot("HomeSpawn3", 5, 0, 0) });
        Add<BoxCollider>(Make("Floor", null, 0, -.5f, 0), "size", new Vector3(16, 1, 16));
        Add<Camera>(Make("Camera", null, 0, 20, 0));
        var pickup = Make("HealthPickup", null, -3, .25f, -5.5f);
        Add<BoxCollider>(pickup, "size", new Vector3(.5f, .5f, .5f));
        Add<MeshRenderer>(pickup);
        Add<IncreaseHealth>(pickup);
        Add<DebugDisplaySphere>(Make("DebugSphere", null, 0, 1, 0));
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Transform Spot(string name, float x, float y, float z) => Make(name, null, x, y, z).transform;

    static GameObject Prefab(string name)
    {
        var go = Make(name);
        go.isPrefab = true;
        return go;
    }

    static GameObject Screen(string name, GameObject canvas)
    {
        var go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(canvas.transform);
        return go;
    }

    static Button MakeButton(string name, GameObject screen)
    {
        var go = Make(name, screen);
        Add<Image>(go);
        return Add<Button>(go);
    }

    // Adds a component and sets its fields, public or [SerializeField] private, by name.
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            for (var type = typeof(T); type != null; type = type.BaseType)
                type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)?.SetValue(component, fields[i + 1]);
        return component;
    }
}
