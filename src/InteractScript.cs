/*
 * Passes the player's interact press to the assigned switch components; both fields are typed
 * concretely, so HintSwitchInteractAction's own Interact runs, not the empty base one.
 */
using UnityEngine;

public class InteractScript : MonoBehaviour
{
    [SerializeReference]
    private HintSwitchInteractAction script0;

    [SerializeReference]
    private PuzzleSwitchInetactAction script1;

    void Start()
    {

    }

    void Update()
    {
        
    }

    public void Receive()
    {
        if(script0 != null)
        {
            script0.Interact();
        }
        if(script1 != null)
        {
            script1.Interact();
        }
    }
}
