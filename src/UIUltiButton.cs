using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ulti cooldown display: 18 seconds from each Init, counting only while the game is active.
/// </summary>
public class UIUltiButton : MonoBehaviour {
	
	public Image hiderGO;//pantalla roja
	public Text timeText;//Contador que se coloca la salida del cooldown
	public Image clockImage;//clock ultis
	public GameObject readyParticle;

	private float timeCounter;//Temporizador
	private float maxTime;//El tiempo maximo que el boton esta "en enfriamiento" en segundos
	private bool recharging;//Esta el boton en enfriamiento
	private bool gameActive;

	public void Init(){
		setEmpty ();
	}

	void Awake(){
		Init ();
	}

	private void OnEnable() {
		EventController.OnGameStart += GameStarted;
		EventController.OnGameEnd += GameEnded;
	}

	private void OnDisable() {
		EventController.OnGameStart -= GameStarted;
		EventController.OnGameEnd -= GameEnded;
	}

	private void GameStarted() {
		gameActive = true;
		recharging = true;
	}

	private void GameEnded() {
		gameActive = false;
		recharging = false;
	}
	
	void Update(){
		//mientras estamos en enfriamiento, el tempo sube y la distancia entre maxTime y timeCounter la que reflejamos en pantalla
		if (recharging) {
			timeCounter += Time.deltaTime;
			// The integer cast truncates, so the display shows 0 for the last second.
			timeText.text = ((int)(maxTime - timeCounter)).ToString () ;
			clockImage.fillAmount = 1- (timeCounter / maxTime);
			if (timeCounter >= maxTime) {
				//Cuando acabamos no estamos en enfriamiento y el boton esta activo
				recharging = false;
				setEnabled();
			}
		}
	}
	//El boton se puede presionar en este frame
	public bool canClick(){
		if (timeCounter >= maxTime) {
			return true;
		}
		return false;
	}

	//El boton no se puede presionar por lo que empezamos el enfriamiento
	public void setEmpty(){
		readyParticle.SetActive (false);
		timeCounter = 0;
		maxTime = GlobalValues.PLAYER_ULTI_COOLDOWN;
		// Before the game starts, the timer is reset but does not run. GameStarted starts it.
		if (gameActive) {
			recharging = true;
		}
		hiderGO.gameObject.SetActive (true);
		timeText.text = ((int)(maxTime - timeCounter)).ToString () ;
		timeText.gameObject.SetActive(true);
	}
	private void setEnabled(){
		readyParticle.SetActive (true);
		hiderGO.gameObject.SetActive (false);
		timeText.gameObject.SetActive(false);
	}
}
