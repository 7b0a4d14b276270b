/*
 * Main menu button handlers that load the game or credits scene through SceneLoader.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {

    public void onClickStart() {
        SceneLoader.loadScene(SceneType.GAME);
    }

    public void onClickCredits() {
        SceneLoader.loadScene(SceneType.CREDITS);
    }
}
