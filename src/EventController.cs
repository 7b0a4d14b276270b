/*
 * Static event hub: callers invoke the Trigger methods, which raise the matching event for
 * subscribed listeners; NPCSpawnerController subscribes to the game start and end events.
 */
using UnityEngine;

public class EventController : MonoBehaviour {
    public delegate void PlayerTypeEvents(PlayerType type);
    public static event PlayerTypeEvents OnAddScore;
    public static event PlayerTypeEvents OnRemoveScore;

    public delegate void NonParamEvents();
    public static event NonParamEvents OnGameStart;
    public static event NonParamEvents OnGameEnd;
    public static event NonParamEvents OnPickPowerUp;

    public static void TriggerOnGameStart() {
        // The null check skips raising when nothing is subscribed, since invoking a null event
        // throws.
        if (OnGameStart != null) {
            OnGameStart();
        }
    }


    public static void TriggerOnGameEnd() {
        if (OnGameEnd != null) {
            OnGameEnd();
        }
    }


    public static void TriggerOnPickPowerUp() {
        if(OnPickPowerUp != null) {
            OnPickPowerUp();
        }
    }

    public static void TriggerOnAddScore(PlayerType type) {
        if(OnAddScore != null) {
            OnAddScore(type);
        }
    }

    public static void TriggerOnRemoveScore(PlayerType type) {
        if (OnRemoveScore != null) {
            OnRemoveScore(type);
        }
    }

}
