using UnityEngine;
using System;
/// <summary>
/// Spawner picks by enum index, so a new value needs a new case in SpawnPowerUp.
/// </summary>
public enum PowerUp {Battery, Roller};
//si hay que ampliar en uno, hay que mofificar la funcion
public class PowerUpSpawner : MonoBehaviour {
 
    public GameObject BatteryPrefab;
    public GameObject RollerPrefab;
 
    private bool counting;//para lanzar el timer
    private bool gameActive;//alias startgame y marca en bucle la mecanica
    private float timeCounter;
    
    public int powerupCounter;
    public bool funciona;
    
    
    private void OnEnable() {
        EventController.OnGameStart += gameStarted;
        EventController.OnGameEnd += gameEnded;
        EventController.OnPickPowerUp += PickPowerUp;
    }
    
    private void OnDisable() {
        EventController.OnGameStart -= gameStarted;
        EventController.OnGameEnd -= gameEnded;
        EventController.OnPickPowerUp -= PickPowerUp;
        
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
    }
    // Use this for initialization
    void Start() {
    }
    
    // Update is called once per frame
    void Update() {
        if (gameActive) {
            timeCounter += Time.deltaTime;
            // Every 6 seconds one spawns if fewer than about 5 are on the field. Subtracting 6
            // keeps leftover time; while capped the timer holds at 6, so a freed slot fills at
            // once and the next one 6 seconds later.
            if (timeCounter >= GlobalValues.TIME_BETWEEN_POWERUP && powerupCounter <= 3f) {
                timeCounter -= GlobalValues.TIME_BETWEEN_POWERUP;
                funciona = true;
                SpawnPowerUp();
                powerupCounter++;
            } else if (timeCounter > GlobalValues.TIME_BETWEEN_POWERUP) {
                timeCounter = GlobalValues.TIME_BETWEEN_POWERUP;
            }
            
        }
    }
    private void SpawnPowerUp() {
        
        //aleatorio entero rango de longitud de la enumeracion POWERUPS
        int length = Enum.GetValues(typeof(PowerUp)).Length;
        // Random.Range with ints excludes the max, so every enum value is reachable.
        switch (UnityEngine.Random.Range(0, length)) {
            
            case (int)PowerUp.Battery:
                GameObject batteryGO = Instantiate(BatteryPrefab);
                batteryGO.transform.position = GlobalValues.getRandomPosition();
                break;
            
            case (int)PowerUp.Roller:
                GameObject rollerGO = Instantiate(RollerPrefab);
                rollerGO.transform.position = GlobalValues.getRandomPosition();
                break;
        }
        
    }
    
    /// <summary>
    /// Each pickup frees one slot under the spawn cap.
    /// </summary>
    private void PickPowerUp() {
        powerupCounter --;
    }
    
}
