// The host's part, which the engine's scene files do in the game: builds the four scenes from the
// game's classes and wires their fields.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static void Register() {
		Add(0, "SPLASH", Splash);
		Add(1, "MENU", Menu);
		Add(2, "CREDITS", Credits);
		Add(3, "GAME", Game);
	}

	static void Add(int index, string name, Action setup) {
		Engine.AddScene(index, () => {
			Console.WriteLine("scene " + name);
			setup();
		});
	}

	static T Make<T>(string name, Transform parent = null) where T : Component, new() {
		return Child(name, parent).AddComponent<T>();
	}

	static GameObject Child(string name, Transform parent) {
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		return go;
	}

	static Sprite Art(string name) {
		return new Sprite { name = name };
	}

	static void Splash() {
		Make<SplashLoader>("SplashLoader").splashGO = Make<CanvasGroup>("Splash");
	}

	static void Menu() {
		var menu = Make<MainMenuController>("Menu");
		Make<Button>("Start").onClick.AddListener(menu.onClickStart);
		Make<Button>("Credits").onClick.AddListener(menu.onClickCredits);
	}

	static void Credits() {
		Make<Button>("Back").onClick.AddListener(Make<CreditsController>("CreditsController").onClickBack);
	}

	static void Game() {
		var game = Make<GameController>("GameController");
		game.startGO = Make<Image>("StartGO");
		game.startCountdown = Make<Text>("StartCountdown", game.startGO.transform);
		game.timeCountdown = Make<Text>("TimeCountdown");
		game.popBar = Make<Image>("PopBar");
		game.glamBar = Make<Image>("GlamBar");
		game.popBg = Make<Image>("PopBg");
		game.glamBg = Make<Image>("GlamBg");
		game.popFloor1 = Make<Image>("PopFloor1");
		game.popFloor2 = Make<Image>("PopFloor2");
		game.endPanel = new GameObject("EndPanel");
		game.winnerPop = Make<Image>("WinnerPop", game.endPanel.transform);
		game.winnerGlam = Make<Image>("WinnerGlam", game.endPanel.transform);
		Make<Button>("Back", game.endPanel.transform).onClick.AddListener(game.onClickBack);
		game.particlesPop = new GameObject("ParticlesPop");
		game.particlesGlam = new GameObject("ParticlesGlam");

		var sound = game.soundManager = Make<SoundManager>("SoundManager");
		sound.popSong = Song("PopSong", 1);
		sound.glamSong = Song("GlamSong", 1);
		sound.grisSong = Song("GrisSong", 1);
		sound.goodSound = Make<AudioSource>("GoodSound");
		sound.greatSound = Make<AudioSource>("GreatSound");
		sound.awesomeSound = Make<AudioSource>("AwesomeSound");
		// The solos play muted from the start; playSolo unmutes them.
		sound.ultiPop = Song("UltiPop", 0);
		sound.ultiGlam = Song("UltiGlam", 0);

		var npc = GameObject.Prefab("NPC").AddComponent<NPC>();
		npc.npcSprite = npc.gameObject.AddComponent<SpriteRenderer>();
		npc.gameObject.AddComponent<SphereCollider>();
		npc.healthImage = Make<Image>("Health", npc.transform);
		npc.healthGO = npc.healthImage.gameObject;
		npc.healthBarSprites = new[] { Art("health_pop"), Art("health_glam"), Art("health_grey") };
		Make<NPCSpawnerController>("NPCSpawner").NPCPrefab = npc.gameObject;

		var powerUps = Make<PowerUpSpawner>("PowerUpSpawner");
		powerUps.BatteryPrefab = PowerUp("Battery", "PU_Battery");
		powerUps.RollerPrefab = PowerUp("Roller", "PU_Roller");

		GameObject[] fx = { GameObject.Prefab("MusicParticle"), GameObject.Prefab("Ulti"), GameObject.Prefab("Good"), GameObject.Prefab("Great"), GameObject.Prefab("Awesome") };
		Player("Pop", PlayerType.PlayerPop, -4, new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.E, KeyCode.Q }, sound, fx);
		Player("Glam", PlayerType.PlayerGlam, 4, new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.RightControl, KeyCode.RightShift }, sound, fx);
	}

	static AudioSource Song(string name, float volume) {
		var song = Make<AudioSource>(name);
		song.volume = volume;
		song.Play();
		return song;
	}

	static GameObject PowerUp(string name, string tag) {
		var go = GameObject.Prefab(name);
		go.tag = tag;
		go.AddComponent<CircleCollider2D>();
		go.AddComponent<SpriteRenderer>().sprite = Art(tag);
		return go;
	}

	/// <summary>keys: up, down, left, right, music, ulti.</summary>
	static void Player(string name, PlayerType type, float x, KeyCode[] keys, SoundManager sound, GameObject[] fx) {
		var player = Make<Movement>(name);
		player.transform.position = new Vector3(x, 0, 0);
		player.gameObject.AddComponent<Rigidbody2D>();
		player.gameObject.AddComponent<CircleCollider2D>();
		player.spriteRenderer = player.gameObject.AddComponent<SpriteRenderer>();
		player.spriteRenderer.sprite = Art(name);
		player.player = type;
		player.musicZone = Child(name + "MusicZone", player.transform);
		player.bodyLeft = Child(name + "BodyLeft", player.transform);
		player.bodyRight = Child(name + "BodyRight", player.transform);
		player.musicBar = Make<Image>(name + "MusicBar");
		player.musicBarBG = Make<Image>(name + "MusicBarBG");

		var ulti = player.ultiButton = Make<UIUltiButton>(name + "UltiButton");
		ulti.hiderGO = Make<Image>(name + "UltiHider", ulti.transform);
		ulti.timeText = Make<Text>(name + "UltiTime", ulti.transform);
		ulti.clockImage = Make<Image>(name + "UltiClock", ulti.transform);
		ulti.readyParticle = Child(name + "UltiReady", ulti.transform);

		player.musicZoneParticlePrefab = fx[0];
		player.ultiPrefab = fx[1];
		player.particleGoodPrefab = fx[2];
		player.particleGreatPrefab = fx[3];
		player.particleAwesomePrefab = fx[4];
		player.soundManager = sound;
		player.Up = keys[0];
		player.Down = keys[1];
		player.Left = keys[2];
		player.Right = keys[3];
		player.Music = keys[4];
		player.Ulti = keys[5];
	}
}
