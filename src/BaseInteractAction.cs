/*
 * Abstract component base; HintSwitchInteractAction hides its empty, non-virtual Interact with
 * new.
 */
using UnityEngine;

public abstract class BaseInteractAction : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void Interact()
    {
        
    }
}
