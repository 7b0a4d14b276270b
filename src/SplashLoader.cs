/*
 * Fades the splash canvas in over two seconds and out over the next two, then loads the menu
 * scene.
 */
using UnityEngine;

public class SplashLoader : MonoBehaviour {
    
    public CanvasGroup splashGO;
    private const float MAX_TIME = 4;
    
    private float counter;
    
    // Update is called once per frame
    void Update() {
        counter += Time.deltaTime;
        
        //Fade in/Ffade out
        if (counter < 2) {
            splashGO.alpha = counter / 2;
        } else {
            // For example, at counter 3.5 alpha is 0.5, and it reaches 0 at 4.
            splashGO.alpha = MAX_TIME - counter;
        }
        
        if (counter >= MAX_TIME) {
            SceneLoader.loadScene(SceneType.MENU);
        }
    }
    
}
