using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test sets up the example's own scenes and drives frames, keys and clicks.</summary>
public class GameTests {
	static void Open(int scene) {
		foreach (KeyCode key in Enum.GetValues<KeyCode>()) {
			Input.Release(key);
		}
		Time.timeScale = 1;
		UnityEngine.Random.InitState(7);
		Scenes.Register();
		Engine.Load(scene);
	}

	/// <summary>The game scene, run until just after the round begins.</summary>
	static void Play() {
		Open(3);
		Engine.Run(5.05f);
	}

	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static bool Shown(string name) => GameObject.Find(name) != null;
	static Vector3 At(string name) => GameObject.Find(name).transform.position;
	static List<NPC> Dancers() => Engine.Objects.Select(g => g.GetComponent<NPC>()).Where(n => n != null).ToList();
	static string Look(NPC npc) => npc.npcSprite.sprite.name;
	static int Count(string look) => Dancers().Count(n => Look(n).StartsWith(look));

	static void Click(string name) {
		Find<Button>(name).onClick.Invoke();
		Engine.Step();
	}

	static void Hold(KeyCode key, float seconds) {
		Input.Press(key);
		Engine.Run(seconds);
		Input.Release(key);
		Engine.Step();
	}

	/// <summary>Places dancers at a spot, for the player's music to find them.</summary>
	static List<NPC> Place(int count, Vector3 spot) {
		List<NPC> dancers = Dancers().Take(count).ToList();
		dancers.ForEach(n => n.transform.position = spot);
		return dancers;
	}

	[Fact]
	public void SplashFadesInAndOpensTheMenu() {
		Open(0);
		Engine.Run(1);
		Assert.Equal(0.5f, Find<CanvasGroup>("Splash").alpha, 2);
		Engine.Run(2.9f);
		Assert.False(Shown("Start"));
		Engine.Run(0.2f);
		Assert.True(Shown("Start"));
	}

	[Fact]
	public void MenuOpensTheGameAndTheCreditsAndBackReturns() {
		Open(1);
		Click("Start");
		Assert.True(Shown("GameController"));
		Open(1);
		Click("Credits");
		Assert.True(Shown("CreditsController"));
		Click("Back");
		Assert.True(Shown("Start"));
	}

	[Fact]
	public void RoundCountsDownPlaysSixtySecondsAndEndsWithGlamOnATie() {
		Open(3);
		var countdown = Find<Text>("StartCountdown");
		foreach (string shown in new[] { "3", "2", "1", "DANCEFLOOR!" }) {
			Engine.Run(1);
			Assert.Equal(shown, countdown.text);
		}
		Engine.Run(1.05f);
		Assert.False(Shown("StartGO"));
		Assert.Equal("59", Find<Text>("TimeCountdown").text);
		Engine.Run(58.8f);
		Assert.False(Shown("EndPanel"));
		Engine.Run(0.2f);
		Assert.True(Shown("WinnerGlam"));
		Assert.False(Shown("WinnerPop"));
		Click("Back");
		Assert.True(Shown("Start"));
	}

	[Fact]
	public void MorePopDancersWinTheRoundForPop() {
		Play();
		Place(1, At("Pop"));
		Hold(KeyCode.E, 0.5f);
		Engine.Run(60);
		Assert.True(Shown("WinnerPop"));
		Assert.False(Shown("WinnerGlam"));
	}

	[Fact]
	public void DancersSpawnGreyAndWalkAndPause() {
		Open(3);
		Engine.Run(4.95f);
		Assert.Empty(Dancers());
		Engine.Run(0.1f);
		Assert.Equal(10, Count("NPC_gris"));
		Assert.Equal(1 / 1.5f, Find<AudioSource>("GrisSong").volume, 3);
		Assert.Equal(0f, Find<AudioSource>("PopSong").volume);
		Engine.Run(2.9f);
		Assert.Equal(10, Dancers().Count);
		Engine.Run(0.1f);
		NPC dancer = Dancers().Last();
		Vector3 start = dancer.transform.position;
		for (int i = 0; i < 240 && !Look(dancer).EndsWith("_mid"); i++) {
			Engine.Step();
		}
		Vector3 target = dancer.transform.position;
		Assert.NotEqual(start, target);
		Assert.InRange(target.x, GlobalValues.MIN_X - 0.2f, GlobalValues.MAX_X + 0.2f);
		Assert.InRange(target.y, GlobalValues.MIN_Y - 0.2f, GlobalValues.MAX_Y + 0.2f);
		Engine.Run(0.4f);
		Assert.Equal(target, dancer.transform.position);
		Assert.Equal(11, Count("NPC_gris"));
	}

	[Fact]
	public void KeysMoveAPlayerToTheEdgeButNotWhileItsMusicPlays() {
		Play();
		float x = At("Pop").x;
		Hold(KeyCode.D, 1);
		Assert.Equal(x + 4.5f, At("Pop").x, 0.1f);
		Hold(KeyCode.D, 4);
		Assert.InRange(At("Pop").x, 7.8f, 7.9f);
		Input.Press(KeyCode.E);
		Engine.Step();
		Hold(KeyCode.A, 0.5f);
		Assert.InRange(At("Pop").x, 7.8f, 7.9f);
	}

	[Fact]
	public void RollerMakesAPlayerFasterForFourSeconds() {
		Play();
		UnityEngine.Object.Instantiate(Find<PowerUpSpawner>("PowerUpSpawner").RollerPrefab).transform.position = At("Pop");
		Engine.Step();
		float x = At("Pop").x;
		Hold(KeyCode.D, 0.5f);
		Assert.Equal(x + 4, At("Pop").x, 0.1f);
		Engine.Run(2.8f);
		Hold(KeyCode.A, 0.5f);
		Assert.Equal(x, At("Pop").x, 0.1f);
		Engine.Run(0.2f);
		Hold(KeyCode.D, 0.5f);
		Assert.Equal(x + 2.25f, At("Pop").x, 0.1f);
	}

	[Fact]
	public void MusicConvertsAGreyDancerAfterItsHealthDrains() {
		Play();
		NPC dancer = Place(1, At("Pop"))[0];
		Input.Press(KeyCode.E);
		Engine.Run(0.35f);
		Assert.StartsWith("NPC_gris", Look(dancer));
		Assert.True(dancer.healthGO.activeSelf);
		Engine.Run(0.1f);
		Assert.StartsWith("NPC_pop", Look(dancer));
		Assert.Equal("health_pop", dancer.healthImage.sprite.name);
		float share = Count("NPC_pop") / (float)Dancers().Count;
		Assert.Equal(1, Find<Image>("PopBar").fillAmount, 2);
		Assert.Equal(0, Find<Image>("GlamBar").fillAmount, 2);
		Assert.Equal(share, Find<Image>("PopBg").fillAmount, 3);
		Assert.Equal(share, Find<AudioSource>("PopSong").volume, 3);
		Assert.Equal((1 - share) / 1.5f, Find<AudioSource>("GrisSong").volume, 3);
		Input.Release(KeyCode.E);
		Engine.Run(3);
		List<NPC> pausing = Place(10, At("Glam")).Where(n => Look(n).StartsWith("NPC_gris") && Look(n).EndsWith("_mid")).ToList();
		Input.Press(KeyCode.RightControl);
		Engine.Run(0.35f);
		Assert.NotEmpty(pausing);
		Assert.All(pausing, n => Assert.EndsWith("_mid", Look(n)));
	}

	[Fact]
	public void MusicLeavesASidesOwnDancerAndTakesTheOthers() {
		Play();
		NPC dancer = Place(1, At("Pop"))[0];
		Hold(KeyCode.E, 0.5f);
		Engine.Run(1);
		Assert.False(dancer.healthGO.activeSelf);
		dancer.transform.position = At("Pop");
		Hold(KeyCode.E, 0.5f);
		Assert.False(dancer.healthGO.activeSelf);
		dancer.transform.position = At("Glam");
		Hold(KeyCode.RightControl, 0.5f);
		Assert.StartsWith("NPC_glam", Look(dancer));
		Assert.Equal("health_glam", dancer.healthImage.sprite.name);
	}

	[Fact]
	public void MusicBarDrainsBlocksWhenEmptyAndRefills() {
		Play();
		var bar = Find<Image>("PopMusicBar");
		Input.Press(KeyCode.E);
		Engine.Run(1);
		Assert.True(Shown("PopMusicZone"));
		Assert.Equal(1 - 60 * 0.008f, bar.fillAmount, 2);
		Engine.Run(1.2f);
		Assert.False(Shown("PopMusicZone"));
		Assert.Equal(0.6f, bar.color.a);
		Hold(KeyCode.E, 0.1f);
		Input.Press(KeyCode.E);
		Engine.Run(1);
		Assert.False(Shown("PopMusicZone"));
		for (int i = 0; i < 60 && !Shown("PopMusicZone"); i++) {
			Engine.Step();
		}
		Assert.True(Shown("PopMusicZone"));
		Assert.InRange(bar.fillAmount, 0.18f, 0.21f);
		Assert.Equal(1f, bar.color.a);
	}

	[Fact]
	public void UltiWaitsForItsCooldownThenConvertsAroundThePlayerInSlowMotion() {
		Play();
		Engine.Run(12.9f);
		Hold(KeyCode.Q, 0.1f);
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(5.1f);
		List<NPC> dancers = Dancers();
		Vector3 pop = At("Pop");
		Input.Press(KeyCode.Q);
		Engine.Step();
		Input.Release(KeyCode.Q);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Equal(1f, Find<AudioSource>("UltiPop").volume);
		for (int i = 0; i < 66; i++) {
			dancers[0].transform.position = pop + new Vector3(2.4f, 0, 0);
			dancers[1].transform.position = pop + new Vector3(3.2f, 0, 0);
			Engine.Step();
		}
		Assert.StartsWith("NPC_pop", Look(dancers[0]));
		Assert.StartsWith("NPC_gris", Look(dancers[1]));
		Engine.Run(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0f, Find<AudioSource>("UltiPop").volume);
		Assert.True(Shown("PopUltiHider"));
		Assert.False(Find<UIUltiButton>("PopUltiButton").canClick());
	}

	[Fact]
	public void PowerUpsSpawnEverySixSecondsUpToTheCapAndAPickupFreesASlot() {
		Play();
		var spawner = Find<PowerUpSpawner>("PowerUpSpawner");
		Engine.Run(5.9f);
		Assert.Equal(0, spawner.powerupCounter);
		Engine.Run(0.1f);
		Assert.Equal(1, spawner.powerupCounter);
		Engine.Run(30);
		List<GameObject> spawned = Engine.Objects.Where(g => g.tag.StartsWith("PU_")).ToList();
		Assert.Equal(4, spawned.Count);
		spawned[0].transform.position = At("Glam");
		Engine.Step();
		Assert.DoesNotContain(spawned[0], Engine.Objects);
		Assert.Equal(4, Engine.Objects.Count(g => g.tag.StartsWith("PU_")));
		Assert.Equal(4, spawner.powerupCounter);
	}

	[Fact]
	public void BatteryAddsToTheMusicBarUpToFull() {
		Play();
		var bar = Find<Image>("PopMusicBar");
		Hold(KeyCode.E, 1.5f);
		float before = bar.fillAmount;
		GameObject battery = Find<PowerUpSpawner>("PowerUpSpawner").BatteryPrefab;
		UnityEngine.Object.Instantiate(battery).transform.position = At("Pop");
		Engine.Step();
		Assert.Equal(before + 0.602f, bar.fillAmount, 3);
		UnityEngine.Object.Instantiate(battery).transform.position = At("Pop");
		Engine.Step();
		Assert.Equal(1f, bar.fillAmount);
	}

	[Theory]
	[InlineData(2, "")]
	[InlineData(3, "Good")]
	[InlineData(5, "Great")]
	[InlineData(8, "Awesome")]
	public void CombosOfThreeFiveAndEightConversionsBringTheirSoundAndParticle(int conversions, string combo) {
		Play();
		Place(conversions, At("Pop"));
		Hold(KeyCode.E, 0.5f);
		foreach (string name in new[] { "Good", "Great", "Awesome" }) {
			Assert.Equal(name == combo, Find<AudioSource>(name + "Sound").isPlaying);
			Assert.Equal(name == combo, Shown(name + "(Clone)"));
		}
	}

	[Fact]
	public void ParticlesShowForAThirdOfTheFloorAndThePopFloorBlinks() {
		Play();
		List<NPC> dancers = Place(4, At("Pop"));
		Hold(KeyCode.E, 0.5f);
		Assert.True(Shown("ParticlesPop"));
		Assert.False(Shown("ParticlesGlam"));
		dancers.Take(2).ToList().ForEach(n => n.transform.position = At("Glam"));
		Hold(KeyCode.RightControl, 0.5f);
		Assert.False(Shown("ParticlesPop"));
		bool first = Shown("PopFloor1");
		Assert.NotEqual(first, Shown("PopFloor2"));
		Engine.Run(0.5f);
		Assert.NotEqual(first, Shown("PopFloor1"));
		Assert.Equal(first, Shown("PopFloor2"));
	}
}
