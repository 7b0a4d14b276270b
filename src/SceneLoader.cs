/*
 * Maps each SceneType to a build index and loads that scene; the table is built on first access
 * and shared statically.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {
    private static Dictionary<SceneType, int> _scenes;
    private static Dictionary<SceneType, int> Scenes {
        get {
            if(_scenes == null) {
                _scenes = new Dictionary<SceneType, int>();
                _scenes.Add(SceneType.SPLASH, 0);
                _scenes.Add(SceneType.MENU, 1);
                _scenes.Add(SceneType.CREDITS, 2);
                _scenes.Add(SceneType.GAME, 3);
            }
            return _scenes;
        }
    }

    public static void loadScene(SceneType type) {
        // A SceneType missing from the table makes the dictionary indexer throw
        // KeyNotFoundException.
        SceneManager.LoadScene(Scenes[type]);
    }
}
