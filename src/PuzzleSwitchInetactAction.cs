/*
 * One puzzle lever in a chain. Init gives it a figure index 0 to 4 that differs from those of all
 * lower-numbered switches and stores it in Global.puzzleSwitch. It then shows the matching shape
 * pair and initializes nextSwitch, so one call sets up the whole chain in order. Interact works
 * once: the figure equal to Global.hintFigure wins, the one equal to hintAntiFigure kills, and any
 * other does nothing.
 */
using UnityEngine;

public class PuzzleSwitchInetactAction : MonoBehaviour
{
    [SerializeField] private int switchId;

    [SerializeField] private GameObject pentagon_triangle;
    [SerializeField] private GameObject triangle_square;
    [SerializeField] private GameObject square_circle;
    [SerializeField] private GameObject circle_hexagon;
    [SerializeField] private GameObject hexagon_pentagon;
    [SerializeField] private PuzzleSwitchInetactAction nextSwitch;

    bool usedState;
    int figure;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void Init()
    {
        // Cases fall through downwards, so switch 3 checks slots 2, 1 and 0, and continue jumps to
        // the always-true condition to reroll. Lower ids must be initialized first, or the array's
        // default zeros rule out figure 0.
        do
        {
            figure = Random.Range(10, 100) % 5;
            switch (switchId)
            {
                case 4:
                    if (Global.puzzleSwitch[3] == figure) continue;
                    goto case 3;
                case 3:
                    if (Global.puzzleSwitch[2] == figure) continue;
                    goto case 2;
                case 2:
                    if (Global.puzzleSwitch[1] == figure) continue;
                    goto case 1;
                case 1:
                    if (Global.puzzleSwitch[0] == figure) continue;
                    break;
            }
            if (switchId >= 0 && switchId <= 4)
            {
                Global.puzzleSwitch[switchId] = figure;
            }
            break;
        } while (true);

        switch (figure)
        {
            case 0:
                pentagon_triangle.SetActive(true);
                break;
            case 1:
                triangle_square.SetActive(true);
                break;
            case 2:
                square_circle.SetActive(true);
                break;
            case 3:
                circle_hexagon.SetActive(true);
                break;
            case 4:
                hexagon_pentagon.SetActive(true);
                break;
        }
        if(nextSwitch != null)
        {
            nextSwitch.Init();
        }
    }

    public void Interact()
    {
        if (!usedState)
        {
            GetComponent<Animator>().SetBool("turn_on", true);
            gameObject.tag = "Untagged";
            Global.InteractObject = false;

            // If five switches with ids 0 to 4 form the chain, their figures are a permutation of
            // 0 to 4, so exactly one wins and a different one kills.
            if(figure == Global.hintFigure)
            {
                Debug.Log("success");
                Global.PuzzleSuccess = true;
            }
            if (figure == Global.hintAntiFigure)
            {
                Debug.Log("death");
                Global.DeathReason = "Вы умерли выбрав рычаг, который убивает";
                Global.Death = true;
            }


        }
    }
}
