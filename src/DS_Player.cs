/*
 * Player version of DS_DamageReceiver that adds hunger and hydration. Each IndividualUpdate checks
 * for death, records health lost, and plays hit feedback if health fell since the last frame. It
 * then drains hunger and hydration, clamps the stats and applies starvation or thirst damage, and
 * finally redraws the stat bars, numbers and temperature text. The camera's far clip distance is
 * set once at start from a saved setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DS_Player : DS_DamageReceiver {

    public AudioSource audioSource;
    public AudioClip ouchSound;

    public float hydration = 100f;
    public float hunger = 100f;
    float barSizeMult = 1f;

    public float hydrationDecreaseSpeed = 0.1f;
    public float hungerDecreaseSpeed = 0.1f;

    float takeDamageTimer_hunger;
    float takeDamageTimer_hydration;

    float timeToTakeDamage_hunger = 2f;
    float timeToTakeDamage_hydration = 2f;

    public float hungerDamage = 1f;
    public float hydrationDamage = 1f;

    float hunger_StartTakeDamageValue = 5f;
    float hydration_StartTakeDamageValue = 5f;

    public float hunger_criticalValueMultiplier = 3f;
    public float hydration_criticalValueMultiplier = 3f;

    public bool isDead;

    public int characterID;

    public RectTransform healthBar;
    public RectTransform hydrationBar;
    public RectTransform hungerBar;

    public Text temperatureText;

    public Text healthText;
    public Text hydrationText;
    public Text hungerText;

    public WS_TemperatureReceiver temperatureReceiver;

    GameStatistics gameStats;

    float previousHealth;

    public DS_OuchEffect ouchEffect;

    public override void IndividualStart()
    {
        previousHealth = health;
        lineOfSight();
    }

    // Update is called once per frame
    public override void IndividualUpdate()
    {
        // isDead makes IS_MouseLockController.PlayerDeath run once, even though health stays at or
        // below zero on later frames.
        if (health <= 0f)
        {
            if (isDead == false)
            {
                isDead = true;
                IS_MouseLockController.PlayerDeath();
            }
        }

        #region Statistics
        if (gameStats == null)
        {
            gameStats = FindObjectOfType<GameStatistics>();
        }
        // gameStats is looked up lazily just above, and DecreaseStats relies on that lookup having
        // happened first.
        gameStats.healthLost += previousHealth - health;
        #endregion

        // Compared before this frame's hunger or thirst damage, so that damage is seen on the next
        // frame and also triggers the flash and sound.
        if (previousHealth > health && health < 100f)
        {
            PlayerReceivedHit();
        }
        previousHealth = health;

        DecreaseStats();
        FixStats();
        TakeEffectFromStats();

        #region Graph Update
        // Bar width equals the stat value in pixels (0 to 100 after FixStats) and height is 32;
        // the int cast truncates, so 99.7 shows as 99.
        healthBar.sizeDelta = new Vector2(health, 32 / barSizeMult);
        healthText.text = ((int)health).ToString();

        hungerBar.sizeDelta = new Vector2(hunger, 32 / barSizeMult);
        hungerText.text = ((int)hunger).ToString();

        hydrationBar.sizeDelta = new Vector2(hydration, 32 / barSizeMult);
        hydrationText.text = ((int)hydration).ToString();

        temperatureText.text = ((int)temperatureReceiver.currentTemperature).ToString() + " °C";
        #endregion
    }

    public void DecreaseStats()
    {
        // Per-second drain: at the default 0.1, a full stat of 100 empties in 1000 seconds.
        hydration -= hydrationDecreaseSpeed * Time.deltaTime;
        hunger -= hungerDecreaseSpeed * Time.deltaTime;

        #region Statistics
        gameStats.hydrationLost += hydrationDecreaseSpeed * Time.deltaTime;
        gameStats.hungerLost += hungerDecreaseSpeed * Time.deltaTime;
        #endregion
    }

    public void lineOfSight()
    {
        // PlayerPrefs.GetFloat returns 0 for a missing key, so with no saved setting the far clip
        // plane is 50; values other than 0 to 3 give 250.
        if (PlayerPrefs.GetFloat("lineOfSight") == 0)
        {
            Camera.main.farClipPlane = 50f;
        }
        else if (PlayerPrefs.GetFloat("lineOfSight") == 1)
        {
            Camera.main.farClipPlane = 80f;
        }
        else if (PlayerPrefs.GetFloat("lineOfSight") == 2)
        {
            Camera.main.farClipPlane = 150f;
        }
        else if (PlayerPrefs.GetFloat("lineOfSight") == 3)
        {
            Camera.main.farClipPlane = 200f;
        }
        else
        {
            Camera.main.farClipPlane = 250f;
        }
    }

    /// <summary>
    /// Adds 40 hydration; any excess over 100 is cut by FixStats on the next update.
    /// </summary>
    public void Voda()
    {
        hydration += 40f;
    }

    /// <summary>
    /// Health is only capped at 100 here; its floor of 0 is set by the hunger damage branch below
    /// and by ReceiveHit.
    /// </summary>
    public void FixStats()
    {
        if (hunger > 100f) hunger = 100f;
        if (health > 100f) health = 100f;
        if (hydration > 100f) hydration = 100f;

        if (hunger < 0f) hunger = 0f;
        if (hydration < 0f) hydration = 0f;
    }

    public void PlayerReceivedHit()
    {
        ouchEffect.StartEffect();
        audioSource.clip = ouchSound;
        audioSource.Play();
    }

    public void TakeEffectFromStats()
    {
        // Below 5 hunger a timer runs, and every 2 seconds it costs hungerDamage. The check comes
        // before the increment, so damage lands on the frame after the timer passes 2. The timer
        // keeps its value when hunger recovers.
        if (hunger < hunger_StartTakeDamageValue)
        {
            if (takeDamageTimer_hunger >= timeToTakeDamage_hunger)
            {
                health -= hungerDamage;

                if (health < 0f)
                {
                    health = 0f;
                }

                takeDamageTimer_hunger = 0f;
            }
            // Below 1, the timer runs 3 times faster at the default multiplier, so damage comes
            // about every 0.67 s instead of every 2 s.
            if (hunger < 1f)
            {
                takeDamageTimer_hunger += Time.deltaTime * hunger_criticalValueMultiplier;
            }
            else
            {
                takeDamageTimer_hunger += Time.deltaTime;
            }
        }
        // Same scheme as hunger with its own timer; both can apply in one frame, costing 2 health
        // per tick at the default damages.
        if (hydration < hydration_StartTakeDamageValue)
        {
            if (takeDamageTimer_hydration >= timeToTakeDamage_hydration)
            {
                health -= hydrationDamage;
                takeDamageTimer_hydration = 0f;
            }
            if (hydration < 1f)
            {
                takeDamageTimer_hydration += Time.deltaTime * hydration_criticalValueMultiplier;
            }
            else
            {
                takeDamageTimer_hydration += Time.deltaTime;
            }
        }
    }
}
