/*
 * Declares the player sides, with a NONE value, and the scene identifiers.
 */
using UnityEngine;

public enum PlayerType {PlayerPop , PlayerGlam, NONE};

public enum SceneType { SPLASH, MENU, GAME, CREDITS }
