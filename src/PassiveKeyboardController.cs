/*
 * Escape toggles the pause menu, slowing time to 0.01 rather than stopping it.
 */
using UnityEngine;

public class PassiveKeyboardController : MonoBehaviour
{
    [SerializeField] GameObject pauseMenu;

    float TimerS;
    bool pauseActive;

    void Start()
    {
        
    }

    void Update()
    {
        if (TimerS > 0)
        {
            TimerS -= Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.Escape) && TimerS <= 0)
        {
            if (pauseActive == false)
            {
                // Time.deltaTime is scaled by timeScale, so at 0.01 this 0.0025 s debounce lasts
                // about 0.25 real seconds, matching the unpause one.
                TimerS = 0.0025f;
                Time.timeScale = 0.01f;
            }
            else
            {
                TimerS = 0.25f;
                Time.timeScale = 1f;
            }
            pauseMenu.SetActive(!pauseMenu.activeSelf);
            pauseActive = !pauseActive;
        }
    }
}
