/*
 * Target that counts hits and flips a set of objects when its lives run out. Receive takes one
 * life per hit and delays regrowth by TimerInactiveLong. After that, Update adds one life every
 * TimerInactive, capped by the Lives setter. At zero lives Activate toggles every object in act,
 * blocks further hits and can set the boss flags in Global. With FullDeactivation it toggles them
 * back after TimerFullInactive; without it, the target stays activated.
 */
using UnityEngine;

public class BulletReceiver : MonoBehaviour
{
    [SerializeField] private GameObject Death;
    [SerializeField] private int maxlives = 5;
    [SerializeField] private int point = 1;
    [SerializeField] float TimerS;
    [SerializeField] private float TimerInactiveLong = 1f;
    [SerializeField] private float TimerInactive = 0.5f;
    [SerializeField] private float TimerFullInactive = 5f;
    [SerializeField] private bool FullDeactivation;
    [SerializeField] private bool FullActivation;
    [SerializeField] private Sprite[] SpriteS;
    [SerializeField] private GameObject[] act;
    SpriteRenderer MainSprite;
    [SerializeField] float ang;
    [SerializeField] private int lives;
    [SerializeField] bool globalSwitchActivator;
    public int Lives {
        get { return lives; }
        // Values above maxlives are dropped, so regrowth stops at full; with maxlives 5, setting 6
        // leaves 5.
        set { if (value < maxlives + 1) { lives = value; } }
    }
    public void Receive(int dmg)
    {
        // Once activated the target takes no more hits until it deactivates.
        if (FullActivation)
        {
            return;
        }
        // The dmg amount is ignored; every hit costs exactly one life.
        Lives -= 1;
        ImageChanger();
        if (Lives <= 0)
        {
            Activate();
        }
        else
        {
            TimerS = TimerInactiveLong;
        }
    }
    void Start()
    {
        lives = maxlives;
        MainSprite = GetComponent<SpriteRenderer>();
        ImageChanger();
    }
    void Activate()
    {
        FullActivation = true;
        {
            foreach (GameObject A in act)
            {
                A.SetActive(!(A.activeSelf));
            }
        }
        TimerS = TimerFullInactive;
        if (globalSwitchActivator)
        {
            Global.BossRoom = true;
            Global.BW = true;
        }
    }
    void Update()
    {
        if (FullActivation == true)
        {
            if (FullDeactivation)
            {
                if (TimerS > 0)
                {
                    TimerS -= Time.deltaTime;
                }
                else
                {
                    FullActivation = false;
                    {
                        foreach (GameObject A in act)
                        {
                            A.SetActive(!(A.activeSelf));
                        }
                    }
                    // Lives goes from 0 to 1 here, so a single hit re-activates the target unless
                    // regrowth adds more first.
                    Lives = Lives + 1;
                    ImageChanger();
                    TimerS = TimerInactive;
                }
            }
        }
        else
        {
            if (TimerS > 0)
            {
                TimerS -= Time.deltaTime;
            }
            else
            {
                Lives = Lives + 1;
                ImageChanger();
                TimerS = TimerInactive;
            }
        }
    }
    void ImageChanger()
    {
        // The sprite index falls as lives rise: 5 lives gives 5-5=0 and 0 lives gives 5, while 6
        // lives wraps to 0 and also gives 5, so SpriteS needs at least six entries.
        int num = 5 - Lives % 6;
        MainSprite.sprite = SpriteS[num];
    }
}
