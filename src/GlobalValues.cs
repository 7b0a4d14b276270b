using UnityEngine;
using System;

/// <summary>
/// Tuning values. The MIN and MAX bounds are the floor area, in world units, where dancers pick
/// their targets and the box the players move in.
/// </summary>
public class GlobalValues : MonoBehaviour
{
    public const float MAX_X = 7.8f;
    public const float MIN_X = -7.8f;
    public const float MAX_Y = 2.8f;
    public const float MIN_Y = -4f;
    public const int INIT_NPCS = 10;
    public const float TIME_BETWEEN_NPCS = 3f;
    public const float TIME_BETWEEN_POWERUP = 6f;
    public const float MAX_BATTERY_POWERUP = 4f;
    /// <summary>
    /// Used as a leg's travel time in seconds, so a larger value makes a slower dancer.
    /// </summary>
    public const float NPC_MIN_SPEED = 1.5f;
    public const float NPC_MAX_SPEED = 3.5f;
    public const float NPC_MIN_PAUSE_TIME = 0.5f;
    public const float NPC_MAX_PAUSE_TIME = 2f;
    /// <summary>
    /// Health drains one unit per second of conquest, so this is how many seconds a side must hold
    /// a dancer to convert it.
    /// </summary>
    public const float NPC_START_HEALTH = 0.4f;
    public const float PLAYER_CONQUEST_DURATION = 4f;
    public const float MINIMUM_CONQUEST_ZONE = 0.2f;
    public const float PLAYER_CONQUEST_SPEED = 0.01f;
    public const float PLAYER_CONQUEST_RECHARGE_SPEED = 0.002f;
    public const float PLAYER_ULTI_COOLDOWN = 18f;
    public const float GAME_TIME = 60f;
    public const float CONQUEST_RADIUS = 1f;
    public const float ULTI_RADIUS = 2.5f;

    public static Vector3 getRandomPosition()
    {
        float randomX = UnityEngine.Random.Range(MIN_X, MAX_X);
        float randomY = UnityEngine.Random.Range(MIN_Y, MAX_Y);

        return new Vector3(randomX, randomY, 0);
    }
}
