/*
 * On any key press, resets the shared Global state to starting values, then reloads the active
 * scene so the level begins again.
 */
using UnityEngine;

public class RestartScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        if(Input.anyKeyDown)
        {
            Global.Death = false;
            Global.DeathReason = "";
            
            Global.CameraType = 0;
            Global.CameraCounter = 0;
            Global.CameraShakeIntensivity = 0;

            Global.BlackImageCounter = 0;

            Global.hintFigure = 0;
            Global.hintAntiFigure = 0;
            Global.hintColor = null;
            // A new array replaces the old one, so earlier switch values are dropped.
            Global.puzzleSwitch = new int[5];
            Global.badPuzzleSwitch = 0;
            Global.PuzzleSuccess = false;
            
            Global.HasFlamethrower = true;
            Global.InteractObject = false;
            
            // Static fields survive a scene load, so the resets above must come first.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }
}
