/*
 * A wandering dancer that belongs to one side, starting neutral, and can be won over by a player
 * gradually or at once. Init counts it as neutral, picks an outfit and a first target. Update
 * walks it in straight legs of a chosen duration, pausing between legs through waitAndMoveAgain,
 * drains health while it is being conquered and regains it otherwise. Running out of health or a
 * ReceiveUlti call goes through changeNpcType, which moves the dancer's count from its old side to
 * its new one and redresses it. All of this stops when the game-end event arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NPC : MonoBehaviour
{

    public SpriteRenderer npcSprite;
    /// <summary>
    /// The three facings of the current outfit, refilled by initNPCDresser whenever the type
    /// changes.
    /// </summary>
    Sprite spriteLeft;
    Sprite spriteRight;
    Sprite spriteMid;

    public GameObject healthGO;
    public Image healthImage;
    public Sprite[] healthBarSprites;

    Vector3 destinationPos;
    float speedX;
    float speedY;
    /// <summary>
    /// targetTime is the length of the current leg in seconds, and timeCounter measures progress
    /// through it.
    /// </summary>
    float targetTime;
    float timeCounter;
    bool moving;

    /// <summary>
    /// Health is measured in seconds: it drains and refills at one unit per second, so a start
    /// value of 0.4 converts the dancer after 0.4 seconds of unbroken conquest.
    /// </summary>
    float maxHealth;
    float currentHealth;

    PlayerType npcType;
    PlayerType conqueringType;
    bool conquering;

    bool gameActive;

    public void Init()
    {
        gameActive = true;
        healthGO.SetActive(false);
        npcType = PlayerType.NONE;
        // Counted as neutral at once, so the score totals include the dancer before it ever
        // changes side.
        EventController.TriggerOnAddScore(npcType);

        initNPCDresser();

        // The bar sprite is indexed by the enum's integer value, so healthBarSprites must follow
        // the PlayerType order.
        healthImage.sprite = healthBarSprites[(int)npcType];

        setNewTarget();

        maxHealth = GlobalValues.NPC_START_HEALTH;
        currentHealth = maxHealth;
        healthImage.fillAmount = 1f;

        conquering = false;
    }

    /// <summary>
    /// Draws a random outfit from the set for the current side; a type outside the three cases
    /// keeps the previous sprites.
    /// </summary>
    private void initNPCDresser()
    {
        int id = 0;

        if (npcType == PlayerType.NONE)
        {
            id = UnityEngine.Random.Range(0, NPCDresser.getNPCGrisAmount());
            spriteLeft = NPCDresser.getNPCGrisLeft(id);
            spriteRight = NPCDresser.getNPCGrisRight(id);
            spriteMid = NPCDresser.getNPCGrisMid(id);
        }
        else if (npcType == PlayerType.PlayerPop)
        {
            id = UnityEngine.Random.Range(0, NPCDresser.getNPCDiscoAmount());
            spriteLeft = NPCDresser.getNPCDiscoLeft(id);
            spriteRight = NPCDresser.getNPCDiscoRight(id);
            spriteMid = NPCDresser.getNPCDiscoMid(id);
        }
        else if (npcType == PlayerType.PlayerGlam)
        {
            id = UnityEngine.Random.Range(0, NPCDresser.getNPCGlamAmount());
            spriteLeft = NPCDresser.getNPCGlamLeft(id);
            spriteRight = NPCDresser.getNPCGlamRight(id);
            spriteMid = NPCDresser.getNPCGlamMid(id);
        }
    }

    public void setNewTarget()
    {
        timeCounter = 0;
        destinationPos = GlobalValues.getRandomPosition();
        // The speed bounds are used as travel time: every leg lasts 1.5 to 3.5 seconds whatever
        // its length, so distant targets are crossed faster.
        targetTime = UnityEngine.Random.Range(GlobalValues.NPC_MIN_SPEED, GlobalValues.NPC_MAX_SPEED);
        // Per-axis velocity; going from x 0 to x 6 over 2 seconds gives speedX 3.
        speedX = (destinationPos.x - transform.position.x) / targetTime;
        speedY = (destinationPos.y - transform.position.y) / targetTime;

        // Zero speedX, a purely vertical leg, shows the left sprite.
        if (speedX > 0)
        {
            npcSprite.sprite = spriteRight;
        }
        else
        {
            npcSprite.sprite = spriteLeft;
        }

        moving = true;
    }

    private void OnEnable()
    {
        EventController.OnGameEnd += gameEnded;
    }

    private void OnDisable()
    {
        EventController.OnGameEnd -= gameEnded;
    }

    private void gameEnded()
    {
        gameActive = false;
    }

    void Update()
    {
        if (!gameActive)
        {
            return;
        }

        if (moving == true)
        {
            timeCounter += Time.deltaTime;
            transform.position += new Vector3(speedX, speedY, 0) * Time.deltaTime;

            // Setting moving false means the pause coroutine starts only once per leg.
            if (timeCounter >= targetTime)
            {
                moving = false;
                StartCoroutine(waitAndMoveAgain());
            }
        }

        // Health is not reset when the dancer converts, so afterwards the recovery branch refills
        // it from zero or below.
        if (conquering)
        {
            currentHealth -= Time.deltaTime;

            if (healthGO.activeSelf == false)
            {
                healthGO.SetActive(true);
            }
            healthImage.fillAmount = currentHealth / maxHealth;

            if (currentHealth <= 0)
            {
                changeNpcType(conqueringType);
                healthImage.sprite = healthBarSprites[(int)npcType];
                EndConquering();
            }
        }
        else if (currentHealth < maxHealth)
        {
            // Out of conquest, health comes back at one unit per second, and the bar hides once it
            // is full again.
            currentHealth += Time.deltaTime;
            healthImage.fillAmount = currentHealth / maxHealth;

            if (currentHealth >= maxHealth)
            {
                currentHealth = maxHealth;
                if (healthGO.activeSelf == true)
                {
                    healthGO.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The dancer shows its front-facing sprite while it pauses. A conquest begun in the pause keeps
    /// it standing, and EndConquering or ReceiveUlti, if either came first, has set its next target.
    /// </summary>
    IEnumerator waitAndMoveAgain()
    {
        float RandomWaitTime = UnityEngine.Random.Range(GlobalValues.NPC_MIN_PAUSE_TIME, GlobalValues.NPC_MAX_PAUSE_TIME);
        npcSprite.sprite = spriteMid;
        yield return new WaitForSeconds(RandomWaitTime);

        if (!moving && !conquering)
        {
            setNewTarget();
        }
    }

    /// <summary>
    /// Ignored when the dancer already belongs to that side; otherwise it halts mid-walk and Update
    /// starts draining health. A later call with a different type only replaces conqueringType and
    /// keeps the health already lost.
    /// </summary>
    public void StartConquering(PlayerType _playerType)
    {
        if (npcType == _playerType)
        {
            return;
        }

        conqueringType = _playerType;
        conquering = true;
        moving = false;
    }

    /// <summary>
    /// Stops the drain and starts a fresh leg at once, whether the conquest finished or was broken
    /// off.
    /// </summary>
    public void EndConquering()
    {
        conquering = false;
        setNewTarget();
    }

    /// <summary>
    /// Converts at once, skipping health, and starts a new leg.
    /// </summary>
    public void ReceiveUlti(PlayerType _playerType)
    {
        changeNpcType(_playerType);
        healthImage.sprite = healthBarSprites[(int)npcType];
        setNewTarget();
    }

    private void changeNpcType(PlayerType newType)
    {
        // Choosing the current type again raises no score events; otherwise the old type's count
        // is removed, and an add is raised only when the new type is one of the two player sides.
        if (newType != npcType)
        {
            if (npcType == PlayerType.PlayerGlam)
            {
                EventController.TriggerOnRemoveScore(PlayerType.PlayerGlam);
            }

            if (npcType == PlayerType.PlayerPop)
            {
                EventController.TriggerOnRemoveScore(PlayerType.PlayerPop);
            }

            if (npcType == PlayerType.NONE)
            {
                EventController.TriggerOnRemoveScore(PlayerType.NONE);
            }

            if (newType == PlayerType.PlayerGlam)
            {
                EventController.TriggerOnAddScore(PlayerType.PlayerGlam);
            }

            if (newType == PlayerType.PlayerPop)
            {
                EventController.TriggerOnAddScore(PlayerType.PlayerPop);
            }

            npcType = newType;

            // The redress runs after npcType is updated so the outfit comes from the new side's
            // set.
            initNPCDresser();
        }
    }
}
