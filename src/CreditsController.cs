/*
 * Credits screen handler whose back button returns to the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsController : MonoBehaviour {
    void Start () {
	
	}
	
	void Update () {
	
	}

    public void onClickBack() {
        SceneLoader.loadScene(SceneType.MENU);
    }
}
