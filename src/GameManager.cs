/*
 * Builds the match and decides its end. On Awake, as the scene's single instance, it spawns
 * GameData.ActivePlayers players, each with its index and color, then one Home per home spawn
 * point; each Home that changes hands calls AreAllHomesOwnedByOnePlayer, and a sweep by one player
 * ends the game with the others destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    [SerializeField]
    private PlayerController playerPrefab;
    [SerializeField]
    private Home homePrefab;
    [SerializeField]
    private Transform[] playerSpawnPosition, homeSpawnPosition;
    [SerializeField]
    private Color[] playerColors = new Color[] { Color.red, Color.blue, Color.cyan, Color.green };
    private List<PlayerController> playerList = new List<PlayerController>();
    private Home[] homes;
    public bool IsGameOver { get; private set; }


    protected override void OnAwake()
    {
        SpawnPlayers(GameData.ActivePlayers);
        SpawnHomes();
    }

    private void SpawnHomes()
    {
        homes = new Home[homeSpawnPosition.Length];
        for (int i = 0; i < homes.Length; i++)
        {
            // Homes are placed 0.5 above their spawn point and keep the prefab's rotation.
            var home = Instantiate(homePrefab, new Vector3(homeSpawnPosition[i].position.x, homeSpawnPosition[i].position.y + 0.5f, homeSpawnPosition[i].position.z), homePrefab.transform.rotation);
            homes[i] = home;
        }
    }

    private void SpawnPlayers(int playerCount)
    {
        for (int i = 0; i < playerCount; i++)
        {
            // Spawn points and colors are indexed by i, so both arrays need at least ActivePlayers
            // entries; with 4 players all four default colors are used.
            var player = Instantiate(playerPrefab, playerSpawnPosition[i].position, playerPrefab.transform.rotation);
            player.InitPlayer(i, playerColors[i]);
            player.gameObject.name = "Player";
            playerList.Add(player);
        }
    }

    public void GameOver(PlayerController winner)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i] != null && playerList[i] != winner)
            {
                Destroy(playerList[i].gameObject);
            }
        }
        IsGameOver = true;
    }

    public void AreAllHomesOwnedByOnePlayer(PlayerController player)
    {
        for (int i = 0; i < homes.Length; i++)
        {
            if (homes[i].OwningPlayer != player) return;
        }
        GameOver(player);
    }
}
