/*
 * Per-frame player control. It ends play on success or death, runs stamina and flamethrower heat,
 * aims at the mouse, fires and moves. It also triggers the interactable the player stands at. The
 * trigger callbacks store the current interactable in target and raise Global.InteractObject,
 * which gates both the prompt and the Receive call in Update. Success and death both hide the HUD
 * and disable this object, which stops later Updates.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerKeyboardController : MonoBehaviour
{
    /// <summary>
    /// Compared against "left" and "right" so the sprite flips only when the sign of horizontal
    /// input changes.
    /// </summary>
    [SerializeField] private string direction = "left";
    /// <summary>
    /// Positive values are normal stamina; 0 down to -50 is overdrive, and reaching -50 kills the
    /// player.
    /// </summary>
    private float Stamina = 100;
    [SerializeField] private float TimerRecoil = 5f;
    [SerializeField] private float TimerRecoilStart = 1f;
    [SerializeField] private float StaminaRecoverDelay = 1f;
    [SerializeField] private float FireDelay = 0.05f;
    [SerializeField] private float WalkSpeed = 8f;
    [SerializeField] private float RunSpeed = 15f;
    [SerializeField] private float FullStamina = 100;
    [SerializeField] private GameObject Player;
    bool BW;
    float TimerStaminaDelay;
    float TimerFire;
    /// <summary>
    /// Flamethrower heat: it rises with each shot, is capped at TimerRecoil and drives the charge
    /// slider.
    /// </summary>
    float TimerR;
    /// <summary>
    /// Time left before heat starts cooling; each shot resets it.
    /// </summary>
    float TimerRDelay;
    [SerializeField] private Slider StaminaSlider;
    [SerializeField] private Slider StaminaOverdriveSlider;
    [SerializeField] private Slider FlamethrowerChargeSlider;
    /// <summary>
    /// Set on overheat; it blocks firing until heat has cooled to zero.
    /// </summary>
    bool HitRecoil;
    [SerializeField] private GameObject FireProjectile;
    [SerializeField] private Transform ShotSpawn_transform;
    [SerializeField] private Collider2D InteractCollider;
    [SerializeField] private Collider2D NonInteractCollider;
    [SerializeField] private Text InteractText;
    [SerializeField] private Text DeathText;
    private Rigidbody2D  Player_rigidbody;
    private Transform Player_transform;
    GameObject target;
    [SerializeField] Animator PlayerAnimator;
    [SerializeField] Transform PlayerAnimatorTransform;
    [SerializeField] GameObject SuccessObject;
    void Start()
    {
        if (Player == null)
        {
            Debug.LogError( "Player not set to controller" );
        }

        Player_transform = GetComponent<Transform> ();
        Player_rigidbody  = GetComponent<Rigidbody2D> ();
    }
    void Update()
    {
        if (Input.GetButton("Cancel"))
        {
            Application.Quit();
        }
        // This is checked first, so a solved puzzle ends control even in a frame where
        // Global.Death is also set.
        if (Global.PuzzleSuccess)
        {
            SuccessObject.SetActive(true);
            Global.InteractObject = false;
            InteractText.gameObject.SetActive(false);
            StaminaSlider.gameObject.SetActive(false);
            StaminaOverdriveSlider.gameObject.SetActive(false);
            FlamethrowerChargeSlider.gameObject.SetActive(false);
            // Disabling this object stops its later Updates; the return ends this one.
            gameObject.SetActive(false);
            return;
        }
            if (Global.HasFlamethrower)
        {
            FlamethrowerChargeSlider.gameObject.SetActive(true);
        }
        else
        {
            FlamethrowerChargeSlider.gameObject.SetActive(false);
        }
        if (Global.Death)
        {
            DeathText.gameObject.SetActive(true);
            DeathText.text = Global.DeathReason;
            Global.InteractObject = false;
            InteractText.gameObject.SetActive(false);
            StaminaSlider.gameObject.SetActive(false);
            StaminaOverdriveSlider.gameObject.SetActive(false);
            FlamethrowerChargeSlider.gameObject.SetActive(false);

            // No return follows, so the rest of this frame still runs; only later frames stop.
            gameObject.SetActive(false);
        }
        // The Death flag set here is shown on the next frame by the block above.
        if (Stamina <= -50)
        {
            Global.DeathReason = "Вы умерли от приступа астмы";
            Global.Death = true;
        }
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");
        if(horizontal != 0 || vertical != 0)
        {
            PlayerAnimator.SetBool("walk", true);
        }
        else
        {
            PlayerAnimator.SetBool("walk", false);
        }
        if (horizontal > 0 & direction == "left")
        {
            direction = "right";
            PlayerAnimatorTransform.localScale = new Vector3(-PlayerAnimatorTransform.localScale.x, PlayerAnimatorTransform.localScale.y, PlayerAnimatorTransform.localScale.z);
        }
        if (horizontal < 0 & direction == "right")
        {
            direction = "left";
            PlayerAnimatorTransform.localScale = new Vector3(-PlayerAnimatorTransform.localScale.x, PlayerAnimatorTransform.localScale.y, PlayerAnimatorTransform.localScale.z);
        }
        if (Stamina > 0)
        {
            StaminaOverdriveSlider.value = 0;
            StaminaSlider.value = Stamina / FullStamina;
        }
        else
        {
            // Overdrive shows as a fraction of 100, so Stamina -25 fills it to 0.25 and the death
            // point -50 fills it to 0.5.
            StaminaOverdriveSlider.value = -Stamina / 100;
            StaminaSlider.value = 0;
        }
        // No heat gives a full bar: TimerR 0 shows 1, and TimerR equal to TimerRecoil shows 0.
        FlamethrowerChargeSlider.value = 1 - TimerR / TimerRecoil;
        if (TimerStaminaDelay > 0)
        {
            TimerStaminaDelay -= Time.deltaTime;
        }
        else
        {
            // Regrowth is per frame, not per second: 0.2 above zero and 0.05 in overdrive. With
            // FullStamina 100 at 60 frames a second, going from empty to full takes about 8
            // seconds.
            if (Stamina < FullStamina)
            {
                if (Stamina < 0)
                {
                    Stamina += 0.05f;
                }
                else Stamina += 0.2f;
            }
            else
            {
                Stamina = FullStamina;
            }
        }
        if (TimerRDelay > 0)
        {
            TimerRDelay -= Time.deltaTime;
        }
        if (TimerFire > 0)
        {
            TimerFire -= Time.deltaTime;
        }
        if (TimerR > 0)
        {
            // Heat only cools once TimerRDelay, set to TimerRecoilStart by each shot, has run out.
            if (TimerRDelay <= 0)
            {
                TimerR -= Time.deltaTime;
            }
        }
        else
        {
            TimerR = 0;
        }
        if (HitRecoil == true)
        {
            // Overheat lasts until heat is fully gone: from TimerRecoil 5, cooling at one unit per
            // second takes about 5 seconds after the delay.
            if (TimerR <= 0)
            {
                TimerR = 0;
                HitRecoil = false;
            }
        }
        if (Player_rigidbody != null)
        {
            Vector3 v3 = Input.mousePosition;
            // Aim works in screen space: the angle from the player's screen position to the mouse,
            // in degrees, rotates both the player and the spawned shot.
            Vector3 p = Camera.main.WorldToScreenPoint(Player_transform.position);
            Vector2 vec2 = new Vector2(p.x, p.y);
            Vector2 mousedir = new Vector2(v3.x, v3.y) - vec2;
            mousedir.Normalize();
            v3.x = v3.x - p.x;
            v3.y = v3.y - p.y;
            float angle = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;
            Player_transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
            if (Global.HasFlamethrower && Input.GetButton("Fire1") == true)
            {
                // A shot needs TimerFire to have run out and no overheat; each shot restarts the
                // fire gap and the cooling delay.
                if (!(TimerFire > 0 || HitRecoil == true))
                {
                    TimerRDelay = TimerRecoilStart;
                    TimerFire = FireDelay;
                    Debug.Log(TimerR);
                    TimerR += 2f * Time.deltaTime;
                    if (TimerR >= TimerRecoil)
                    {
                        Debug.Log("a");
                        HitRecoil = true;
                        // Clamping to TimerRecoil makes the slider bottom out at 0 and starts the
                        // cool-down from a known value.
                        TimerR = TimerRecoil;
                    }
                    GameObject Fire = Instantiate(FireProjectile, ShotSpawn_transform.position, Quaternion.Euler(new Vector3(0f, 0f, angle)));
                    float MovingSpeed = Fire.GetComponent<Flame_Projectile>().MovingSpeed;
                    // The impulse uses the normalized mouse direction times the projectile
                    // prefab's own MovingSpeed.
                    Fire.GetComponent<Rigidbody2D>().AddForce(mousedir * MovingSpeed, ForceMode2D.Impulse);
                }
            }
            if (Input.GetButton("Run") == true)
            {
                // Running needs movement input and stamina above -50. It drains 0.3 per frame and
                // restarts the regrowth delay, while standing with Run held only applies
                // WalkSpeed.
                if (Stamina > -50)
                {
                    if (horizontal != 0 || vertical != 0)
                    {
                        Player_rigidbody.velocity = new Vector2(horizontal * RunSpeed, Player_rigidbody.velocity.y);
                        Player_rigidbody.velocity = new Vector2(Player_rigidbody.velocity.x, vertical * RunSpeed);
                        TimerStaminaDelay = StaminaRecoverDelay;
                        Stamina -= 0.3f;
                    }
                    else
                    {
                        Player_rigidbody.velocity = new Vector2(horizontal * WalkSpeed, Player_rigidbody.velocity.y);
                        Player_rigidbody.velocity = new Vector2(Player_rigidbody.velocity.x, vertical * WalkSpeed);
                    }
                }
                else
                {
                    Player_rigidbody.velocity = new Vector2(horizontal * WalkSpeed, Player_rigidbody.velocity.y);
                    Player_rigidbody.velocity = new Vector2(Player_rigidbody.velocity.x, vertical * WalkSpeed);
                }
            }
            else
            {
                Player_rigidbody.velocity = new Vector2(horizontal * WalkSpeed, Player_rigidbody.velocity.y);
                Player_rigidbody.velocity = new Vector2(Player_rigidbody.velocity.x, vertical * WalkSpeed);
            }
            // Held Interact calls Receive every frame, but the switches act only once and clear
            // Global.InteractObject, which ends the calls.
            if (Input.GetButton("Interact") == true)
            {
                if (Global.InteractObject == true)
                {
                    target.GetComponent<InteractScript>().Receive();
                }
            }
            if (Global.InteractObject == true)
            {
                InteractText.gameObject.SetActive(true);
                InteractText.text = "Взаимодействовать";
            }
            else
            {
                InteractText.gameObject.SetActive(false);
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        // An object counts only when it touches InteractCollider but not NonInteractCollider and
        // is tagged Interactable.
        if (collider.IsTouching(InteractCollider))
        {
            if (!collider.IsTouching(NonInteractCollider))
            {
                if (collider.gameObject.CompareTag("Interactable"))
                {
                    Debug.Log("Interact");
                    target = collider.gameObject;
                    Global.InteractObject = true;
                }
            }
        }
    }
    void OnTriggerExit2D(Collider2D collider)
    {
        // The interactable is dropped only once it touches neither collider.
        if (!collider.IsTouching(InteractCollider))
        {
            if (!collider.IsTouching(NonInteractCollider))
            {
                if (collider.gameObject.CompareTag("Interactable"))
                {
                    Debug.Log("Unteract");
                    target = null;
                    Global.InteractObject = false;
                }
            }
        }
    }
}
