using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Per-player controller: moves inside a fixed box, plays music that drains the bar and converts
/// nearby NPCs, fires the ulti when its button allows, and counts combos from scores for its own
/// PlayerType.
/// </summary>
public class Movement : MonoBehaviour {

    public bool loToca;

    private Rigidbody2D rb; //Uso de rb

    private float speed = 4.5f; //velocidad de mov
    public float rollerSpeed = 8f;
    public SpriteRenderer spriteRenderer;
    public GameObject musicZone; //zona de efecto de la music!
    public GameObject musicZoneParticlePrefab;
	public GameObject ultiPrefab;
	public PlayerType player; //Variable para identificar el tipo de player
    public Image musicBar, musicBarBG;//barra de musica (llenado hacia abajo) 
	public UIUltiButton ultiButton;
    public GameObject BatteryPU; //referencia al power up que incrementa la energia de la musica
	public SoundManager soundManager;

	[Header("Particles")]
	public GameObject particleGoodPrefab;
	public GameObject particleGreatPrefab;
	public GameObject particleAwesomePrefab;

	public bool musicON, musicBlock; //booleano de si se esta tocando musica o no para que se detenga el mov del player
    public bool rollerON;
    public float rollerLeft;

    private bool gameActive;

    public GameObject bodyRight; //player body
    public GameObject bodyLeft; //player body
    private GameObject mzParticleGO;

    /* teclas controller directional + otra accion (i.e cupu: wasd + e. player 2: arrows + control derecho) */
    public KeyCode Up;
    public KeyCode Down;
    public KeyCode Left;
    public KeyCode Right;
    public KeyCode Music;
	public KeyCode Ulti;

	private GameObject ultiGO;

	private int comboCounter;

    /// <summary>
    /// Subscriptions pair with the removals in OnDisable so a disabled player stops reacting to
    /// game events.
    /// </summary>
    private void OnEnable() {
        EventController.OnGameStart += gameStarted;
        EventController.OnGameEnd += gameEnded;
		EventController.OnAddScore += addScore;
    }

    private void OnDisable() {
        EventController.OnGameStart -= gameStarted;
        EventController.OnGameEnd -= gameEnded;
		EventController.OnAddScore -= addScore;
    }

    private void gameStarted() {
        gameActive = true;
    }

    private void gameEnded() {
        gameActive = false;
    }

    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody2D>();
        musicBar.fillAmount = 1;
		comboCounter = 0;

		musicON = false;
		musicZone.SetActive (false);
    }

    /// <summary>
    /// Nothing moves or plays until OnGameStart, and everything stops after OnGameEnd.
    /// </summary>
    void Update() {
        if (!gameActive) {
            return;
        }
        //movimiento horizontales
        if (Input.GetKey(Right)&&!musicON) {
            if (rb.position.x < GlobalValues.MAX_X) {
                if (rollerON) {
                    transform.Translate(Vector2.right * rollerSpeed * Time.deltaTime);
                } else {
                    transform.Translate(Vector2.right * speed * Time.deltaTime);
                }
                bodyRight.SetActive(true);//activar body
                bodyLeft.SetActive(false);
            }
        }

		if (Input.GetKey(Left)&&!musicON)
        {
            if (rb.position.x > GlobalValues.MIN_X) {
                if (rollerON) {
                    transform.Translate((-Vector2.right) * rollerSpeed * Time.deltaTime);
                } else {
                    transform.Translate((-Vector2.right) * speed * Time.deltaTime);
                }
                bodyRight.SetActive(false);
                bodyLeft.SetActive(true);   
            }


        }

        // movimiento verticales
		if (Input.GetKey(Up) && !musicON) 
        {
            // The vertical limits are not symmetric: up to 2.8, down to -4.
            if (rb.position.y < GlobalValues.MAX_Y) {
                if (rollerON) {
                    transform.Translate(Vector2.up * rollerSpeed * Time.deltaTime);
                } else {
                    transform.Translate(Vector2.up * speed * Time.deltaTime);
                }
            }
        }

		if (Input.GetKey(Down) && !musicON) 
        {
            if (rb.position.y > GlobalValues.MIN_Y) {
                if (rollerON) {
                    transform.Translate((-Vector2.up) * rollerSpeed * Time.deltaTime);
                } else {
                    transform.Translate((-Vector2.up) * speed * Time.deltaTime);
                }
            }
        }

        //activar el poder de la musica: hacer belong la zona que invades
        if (Input.GetKeyDown(Music))
        {
			musicON = true;
		}
		// Releasing the key closes the zone, settles the combo and tells every NPC in radius 1 to
		// stop conquering.
		if (Input.GetKeyUp (Music)) {
			musicON = false;
			musicZone.SetActive (false);
			checkCombo(); //comprobar combo mientras se apaga la musica
			//destruir particulas
			if(mzParticleGO != null){
				Destroy(mzParticleGO);
				mzParticleGO = null;
			}
			OverlapEndConquer(rb.transform.position, GlobalValues.CONQUEST_RADIUS);
		}

		//efecto de ondear, con temporizador para que el efecto se active y se desactive
        if (musicON && !musicBlock)
        {
			musicZone.SetActive(true);

			//Activar particulas del mmovimiento zone
			if(mzParticleGO == null){
				mzParticleGO = Instantiate(musicZoneParticlePrefab);
				mzParticleGO.transform.SetParent(musicZone.transform);
				mzParticleGO.transform.position = new Vector3(transform.position.x , transform.position.y, -10);
			}

            OverlapConquer(rb.transform.position, GlobalValues.CONQUEST_RADIUS);

            // The drain is per frame, not scaled by deltaTime, so it runs faster at higher frame
            // rates. At 0.01 net of the 0.002 refill, a full bar lasts about 125 frames.
            musicBar.fillAmount -= GlobalValues.PLAYER_CONQUEST_SPEED; //bajar y comprobar la bar de musica. Cuando acaba quitar efecto belonging
		} 
        //el relleno esta lleno?
        if (musicBar.fillAmount <= 1) {
            musicBar.fillAmount += GlobalValues.PLAYER_CONQUEST_RECHARGE_SPEED;
            if (musicBlock && musicBar.fillAmount >= GlobalValues.MINIMUM_CONQUEST_ZONE) {
                musicBlock = false;
            }
        }
        //se empieza a rellenar y se acaba de usar la musica
        if (musicBar.fillAmount <= 0.005f) {
			OverlapEndConquer(rb.transform.position, GlobalValues.CONQUEST_RADIUS);
            musicZone.SetActive(false);
			musicON = false;
			checkCombo(); //comprobar combo por gastarse la barra
            musicBlock = true;
        }
        if (musicBar.fillAmount >= GlobalValues.MINIMUM_CONQUEST_ZONE) {
            musicBlock = false;
        }

        // The bar is hidden when full, opaque when usable and semi-transparent while blocked.
        if (musicBar.fillAmount >= 1) {
            musicBar.color = new Color(1, 1, 1, 0);
            musicBarBG.color = new Color(0, 0, 0, 0);
        } else if (!musicBlock) {
            musicBar.color = new Color(1, 1, 1, 1);
            musicBarBG.color = new Color(0, 0, 0, 1);
        } else if (musicBlock) {
            musicBar.color = new Color(1, 1, 1, 0.6f);
            musicBarBG.color = new Color(0, 0, 0, 0.6f);

        }

		//ULTIIIIIIII
		if (Input.GetKey(Ulti) && ultiButton.canClick()) {
			ultiGO = Instantiate (ultiPrefab);
			ultiGO.transform.SetParent (this.transform, false);
			ultiGO.transform.position = new Vector3 (transform.position.x, transform.position.y, 0);

			//SONIDO
			soundManager.playSolo(player);
			// Slow motion is global. waitAndDestroyUlti restores it, and WaitForSeconds counts in
			// scaled time, so the real wait is longer.
			Time.timeScale = 0.3f;
			//CORRUTINA DE ESPERAR PARA EJECUTAR LA LOGICA
			StartCoroutine (waitAndConqUlti ());
			StartCoroutine (waitAndDestroyUlti());
			ultiButton.Init ();
		}

        // power up roller
        if (rollerLeft >= 0.01) {
            rollerLeft -= Time.deltaTime;
        } else {
            rollerON = false;
        }
    }

	IEnumerator waitAndDestroyUlti(){
		yield return new WaitForSeconds(0.7f);
		Time.timeScale = 1;
		if(ultiGO != null)
		{
			Destroy(ultiGO);
			ultiGO = null;
		}
	}

	IEnumerator waitAndConqUlti(){
		//ESPERAR 
		yield return new WaitForSeconds(0.3f);
		OverlapUlti(rb.transform.position, GlobalValues.ULTI_RADIUS);
	}

    /// <summary>
    /// Every collider in range is assumed to carry an NPC. The 3D overlap finds only 3D colliders,
    /// even though this body is a Rigidbody2D.
    /// </summary>
    void OverlapConquer(Vector3 center, float radius) {

        Collider[] hitColliders = Physics.OverlapSphere(center, radius);

        int i = 0;

        while (i < hitColliders.Length) {
            hitColliders[i].gameObject.GetComponent<NPC>().StartConquering(player);//cambiamos a conquistar

            i++;
        }
    }
	void OverlapEndConquer(Vector3 center, float radius){
		Collider[] hitColliders = Physics.OverlapSphere(center, radius);
		
		int i = 0;
		
		while (i < hitColliders.Length) {
			hitColliders[i].gameObject.GetComponent<NPC>().EndConquering();
			i++;
		}
	}
	void OverlapUlti(Vector3 center, float radius){
		Collider[] hitColliders = Physics.OverlapSphere(center, radius);
		
		int i = 0;
		
		while (i < hitColliders.Length) {
			hitColliders[i].gameObject.GetComponent<NPC>().ReceiveUlti(player);
			i++;
		}
	}

    private void OnTriggerEnter2D(Collider2D other) {
        //si el power up es aplicado por alguno de los personajes 
        if (other.tag == "PU_Battery") {
            PowerUpBattery(player);
            Destroy(other.gameObject);
        }

        if (other.tag == "PU_Roller") {
            PowerUpRoller(player);
            Destroy(other.gameObject);
        }
    }

    /// <summary>
    /// Adds 0.6 to the bar, which is clamped at 1. The player argument is not used.
    /// </summary>
    private void PowerUpBattery(PlayerType player) {
        musicBar.fillAmount += 0.6f;
        EventController.TriggerOnPickPowerUp();
    }

    private void PowerUpRoller(PlayerType player) {
        rollerLeft = 4;
        rollerON = true;
        EventController.TriggerOnPickPowerUp();
    }

	//Checkea combo cuando deja de usar musica
	void checkCombo(){
		if (comboCounter >= 8) {
			//Hacer particulas y sonidos y poner contador a 0
			soundManager.playAwesomeSound();
			GameObject obj = Instantiate(particleAwesomePrefab);
			obj.transform.position = this.transform.position;
		}else if (comboCounter >= 5) {
			//Hacer particulas y sonidos y poner contador a 0
			soundManager.playGreatSound();
			GameObject obj = Instantiate(particleGreatPrefab);
			obj.transform.position = this.transform.position;
		}else if (comboCounter >= 3) {
			//Hacer particulas y sonidos y poner contador a 0
			soundManager.playGoodSound();
			GameObject obj = Instantiate(particleGoodPrefab);
			obj.transform.position = this.transform.position;
		}
		comboCounter = 0;
	}

	//si el punto es del player, sumar al combo
	void addScore(PlayerType _type){
		if (player == _type) {
			//si coincide, sumar a combocounter
			comboCounter++;
			if(comboCounter >= 8)
			{
				checkCombo();
			}
		}

	}
}
