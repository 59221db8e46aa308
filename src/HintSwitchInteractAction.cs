/*
 * One-shot switch that sets up the shape puzzle. Start picks a red and a green figure index,
 * always different, and a hint color. The first Interact plays the switch animation, flashes and
 * shakes the camera through Global, and runs the Init chain of the puzzle switches. It then shows
 * both figures and the chosen color's base, publishes the hinted and opposite figures to Global
 * and removes disableWall.
 */
using UnityEngine;

[System.Serializable]
public class HintSwitchInteractAction : BaseInteractAction
{
    [SerializeField] private float shakeTime = 3.0f;

    [SerializeField] private GameObject redBase;
    [SerializeField] private GameObject redCircle;
    [SerializeField] private GameObject redHexagon;
    [SerializeField] private GameObject redPentagon;
    [SerializeField] private GameObject redTriangle;
    [SerializeField] private GameObject redSquare;

    [SerializeField] private GameObject greenBase;
    [SerializeField] private GameObject greenCircle;
    [SerializeField] private GameObject greenHexagon;
    [SerializeField] private GameObject greenPentagon;
    [SerializeField] private GameObject greenTriangle;
    [SerializeField] private GameObject greenSquare;

    [SerializeField] private GameObject disableWall;

    [SerializeField] private PuzzleSwitchInetactAction nextSwitch;

    int redFigure;
    int greenFigure;
    int hintColorIndex;

    bool usedState;

    void Start()
    {
        // Random.Range(10, 100) yields 10 to 99, ninety values, so % 5 gives each of 0 to 4
        // eighteen times, and % 2 below gives 0 and 1 forty-five times each.
        redFigure = Random.Range(10, 100) % 5;
        greenFigure = redFigure;
        // Rerolls until green differs from red, so success and death never fall on the same
        // figure.
        while (greenFigure == redFigure)
        {
            greenFigure = Random.Range(10, 100) % 5;
        }

        hintColorIndex = Random.Range(10, 100) % 2;
    }

    void Update()
    {
        
    }

    public new void Interact()
    {
        if(!usedState)
        {
            GetComponent<Animator>().SetBool("turn_on", true);
            // Untagging stops the player's trigger from picking this switch again as Interactable.
            gameObject.tag = "Untagged";
            Global.InteractObject = false;
            Global.BlackImageCounter = 0.25f;
            Global.CameraCounter = shakeTime;
            Global.CameraShakeIntensivity = 6;
            Global.CameraType = 1;

            // Must run before the puzzle switches are used, since this call gives every switch in
            // the chain its figure.
            nextSwitch.Init();

            switch (redFigure)
            {
                case 0:
                    redCircle.SetActive(true);
                    break;
                case 1:
                    redHexagon.SetActive(true);
                    break;
                case 2:
                    redPentagon.SetActive(true);
                    break;
                case 3:
                    redTriangle.SetActive(true);
                    break;
                case 4:
                    redSquare.SetActive(true);
                    break;
            }
            switch (greenFigure)
            {
                case 0:
                    greenCircle.SetActive(true);
                    break;
                case 1:
                    greenHexagon.SetActive(true);
                    break;
                case 2:
                    greenPentagon.SetActive(true);
                    break;
                case 3:
                    greenTriangle.SetActive(true);
                    break;
                case 4:
                    greenSquare.SetActive(true);
                    break;
            }
            // The hint color's figure becomes the winning one and the other color's figure the
            // deadly one.
            switch (hintColorIndex)
            {
                case 0:
                    redBase.SetActive(true);

                    Global.hintFigure = redFigure;
                    Global.hintAntiFigure = greenFigure;
                    Global.hintColor = "red";
                    break;
                case 1:
                    greenBase.SetActive(true);

                    Global.hintFigure = greenFigure;
                    Global.hintAntiFigure = redFigure;
                    Global.hintColor = "green";
                    break;
            }
            usedState = true;
            disableWall.SetActive(false);
        }
    }
}
