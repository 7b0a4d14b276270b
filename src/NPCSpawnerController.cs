/*
 * Spawns NPC prefabs at random positions: a game-start event spawns the initial batch and turns on
 * timed spawning in Update, and a game-end event stops further timed spawns.
 */
using UnityEngine;

public class NPCSpawnerController : MonoBehaviour {
    public GameObject NPCPrefab;

    private float timeCounter = 0;

    private bool counting = false;
    private bool gameActive;

    /// <summary>
    /// Unsubscribed in OnDisable so the static events stop reaching this spawner.
    /// </summary>
    private void OnEnable() {
        EventController.OnGameStart += gameStarted;
        EventController.OnGameEnd += gameEnded;
    }

    private void OnDisable() {
        EventController.OnGameStart -= gameStarted;
        EventController.OnGameEnd -= gameEnded;
    }

    private void gameStarted() {
        gameActive = true;
        StartGame();
    }

    private void gameEnded() {
        gameActive = false;
    }

	public void StartGame() {
        counting = true;
        for (int i = 0; i < GlobalValues.INIT_NPCS; i++) {
            SpawnNPC();
        }
    }
	
	void Update () {
        if (gameActive) {
            timeCounter += Time.deltaTime;
            if (timeCounter >= GlobalValues.TIME_BETWEEN_NPCS) {
                // Subtracting the interval rather than resetting keeps leftover time, e.g. an
                // interval of 2 with a counter of 2.1 leaves 0.1 toward the next spawn.
                timeCounter -= GlobalValues.TIME_BETWEEN_NPCS;
                SpawnNPC();
            }
        }
    }

    private void SpawnNPC() {
        GameObject obj = Instantiate<GameObject>(NPCPrefab);
        obj.transform.position = GlobalValues.getRandomPosition();
        obj.GetComponent<NPC>().Init();
    }
}
