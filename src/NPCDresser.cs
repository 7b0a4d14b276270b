/*
 * Loads NPC sprite sets for three styles (pop, glam, gris) from Unity Resources on first use and
 * hands them out by index, plus one cached main sprite per player type. Each style's count method
 * fills that style's mid, left and right lists together, and the index getters read those lists.
 * Callers must therefore ask a style for its count before fetching any of its sprites. All state
 * lives in static fields, so every instance and scene shares one loaded copy.
 */
using UnityEngine;
using System.Collections.Generic;
public class NPCDresser : MonoBehaviour {

	//Sprites
	// the sprites we are going to change are one for disco one for glamit which ever it may be.
	private static List<Sprite> NPCDiscoLeft;
	private static List<Sprite> NPCDiscoRight;
	private static List<Sprite> NPCDiscoMid;
	private static List<Sprite> NPCGlamLeft;
	private static List<Sprite> NPCGlamRight;
	private static List<Sprite> NPCGlamMid;
	private static List<Sprite> NPCGrisLeft;
	private static List<Sprite> NPCGrisRight;
	private static List<Sprite> NPCGrisMid;
	//main ones
	private static Sprite popMainSprite;
	private static Sprite glamMainSprite;

	/// <summary>
	/// Only the mid list is null-checked, but the left and right lists are created in the same
	/// block, so all three are loaded or none are. Resources.Load gives null for a missing asset,
	/// and that null is still added, so the count stays 4.
	/// </summary>
	public static int getNPCDiscoAmount(){
		if (NPCDiscoMid == null) {
			NPCDiscoMid = new List<Sprite> ();
			NPCDiscoMid.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_01_mid"));
			NPCDiscoMid.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_02_mid"));
			NPCDiscoMid.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_03_mid"));
			NPCDiscoMid.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_04_mid"));

			NPCDiscoLeft = new List<Sprite> ();
			NPCDiscoLeft.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_01_left"));
			NPCDiscoLeft.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_02_left"));
			NPCDiscoLeft.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_03_left"));
			NPCDiscoLeft.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_04_left"));

			NPCDiscoRight = new List<Sprite> ();
			NPCDiscoRight.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_01_right"));
			NPCDiscoRight.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_02_right"));
			NPCDiscoRight.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_03_right"));
			NPCDiscoRight.Add (Resources.Load<Sprite> ("NPCSPop/NPC_pop_04_right"));

		}
		return NPCDiscoMid.Count;
	}
	/// <summary>
	/// Same lazy load as the pop set: four glam entries per side, and the method returns 4 once
	/// loaded.
	/// </summary>
	public static int getNPCGlamAmount(){
		if (NPCGlamMid == null) {
			NPCGlamMid = new List<Sprite> ();
			NPCGlamMid.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_01_mid"));
			NPCGlamMid.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_02_mid"));
			NPCGlamMid.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_03_mid"));
			NPCGlamMid.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_04_mid"));

			NPCGlamLeft = new List<Sprite> ();
			NPCGlamLeft.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_01_left"));
			NPCGlamLeft.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_02_left"));
			NPCGlamLeft.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_03_left"));
			NPCGlamLeft.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_04_left"));

			NPCGlamRight = new List<Sprite> ();
			NPCGlamRight.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_01_right"));
			NPCGlamRight.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_02_right"));
			NPCGlamRight.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_03_right"));
			NPCGlamRight.Add (Resources.Load<Sprite> ("NPCSGlam/NPC_glam_04_right"));
		}
		return NPCGlamMid.Count;
	}
	/// <summary>
	/// The gris set has three entries per side, so valid indices are 0 to 2, unlike the 0 to 3 of
	/// the pop and glam sets.
	/// </summary>
	public static int getNPCGrisAmount(){
		if (NPCGrisMid == null) {
			NPCGrisMid = new List<Sprite> ();
			NPCGrisMid.Add (Resources.Load<Sprite> ("NPCSGris/NPC_gris_01_mid"));
			NPCGrisMid.Add (Resources.Load<Sprite> ("NPCSGris/NPC_gris_02_mid"));
			NPCGrisMid.Add (Resources.Load<Sprite> ("NPCSGris/NPC_gris_03_mid"));

			NPCGrisLeft = new List<Sprite> ();
			NPCGrisLeft.Add (Resources.Load<Sprite> ("NPCSGris/NPC_gris_01_left"));
			NPCGrisLeft.Add (Resources.Load<Sprite> ("NPCSGris/NPC_gris_02_left"));
			NPCGrisLeft.Add (Resources.Load<Sprite> ("NPCSGris/NPC_gris_03_left"));

			NPCGrisRight = new List<Sprite> ();
			NPCGrisRight.Add (Resources.Load<Sprite> ("NPCSGris/NPC_gris_01_right"));
			NPCGrisRight.Add (Resources.Load<Sprite> ("NPCSGris/NPC_gris_02_right"));
			NPCGrisRight.Add (Resources.Load<Sprite> ("NPCSGris/NPC_gris_03_right"));
		}
		return NPCGrisMid.Count;
	}
	//gets desco images
	public static Sprite getNPCDiscoMid(int index){
		// Precondition: getNPCDiscoAmount must have run, or the list is null and this throws. The
		// index must be below that count, or the list throws ArgumentOutOfRangeException.
		return NPCDiscoMid [index];
	}
	public static Sprite getNPCDiscoLeft(int index){
		return NPCDiscoLeft [index];
	}
	public static Sprite getNPCDiscoRight(int index){
		return NPCDiscoRight [index];
	}
	//gets glam images
	public static Sprite getNPCGlamMid(int index){
		// Needs getNPCGlamAmount first, with the same null and range rules as the pop getters.
		return NPCGlamMid [index];
	}
	public static Sprite getNPCGlamLeft(int index){
		return NPCGlamLeft [index];
	}
	public static Sprite getNPCGlamRight(int index){
		return NPCGlamRight [index];
	}

	//gets npc gris images
	public static Sprite getNPCGrisMid(int index){
		// Needs getNPCGrisAmount first; only 0 to 2 are in range here.
		return NPCGrisMid [index];
	}
	public static Sprite getNPCGrisLeft(int index){
		return NPCGrisLeft [index];
	}
	public static Sprite getNPCGrisRight(int index){
		return NPCGrisRight [index];
	}
    // loads the default sprites
    public static Sprite getPlayerMainSprite(PlayerType type) {
		// Any PlayerType other than PlayerPop takes the glam branch.
		if (type == PlayerType.PlayerPop) {
			// The sprite is cached in a static field, but if the load returns null the check
			// passes again and the load repeats on every call.
			if (popMainSprite == null) {
                popMainSprite = Resources.Load<Sprite>("");
            }
            return popMainSprite;
		} else {
			if (glamMainSprite == null) {
                glamMainSprite = Resources.Load<Sprite>("");
            }
            return glamMainSprite;
        }
		
	}

	private static Dictionary<SceneType, int> _scenes;
	    /// <summary>
	    /// Builds the scene-to-index map on first read: SPLASH 0, MENU 1, CREDITS 2, GAME 3.
	    /// Dictionary.Add throws on a repeated key, so each SceneType may appear only once.
	    /// </summary>
	    private static Dictionary<SceneType, int> Scenes 
	{
	        get 
	        {
	            if (_scenes == null)
	            {
	                _scenes = new Dictionary<SceneType, int>();
	                _scenes.Add(SceneType.SPLASH, 0);
	                _scenes.Add(SceneType.MENU, 1);
	                _scenes.Add(SceneType.CREDITS, 2);
	                _scenes.Add(SceneType.GAME, 3);
	            }
	            return _scenes;
	        }
	    }
}
