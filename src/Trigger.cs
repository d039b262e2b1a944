/*
 * Puts its BoxCollider2D into trigger mode and passes each 2D trigger enter, stay and exit to
 * UnityEvents set in the editor, whichever collider caused it.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

[RequireComponent(typeof(BoxCollider2D))]
public class Trigger : MonoBehaviour {

    /// <summary>
    /// A serializable UnityEvent subclass, so the Inspector can show and store its listeners.
    /// </summary>
    [Serializable]
    public class TriggerEvent : UnityEvent
    {
        
    }

    [SerializeField]
    private TriggerEvent Enter = new TriggerEvent();
    [SerializeField]
    private TriggerEvent Stay = new TriggerEvent();
    [SerializeField]
    private TriggerEvent Exit = new TriggerEvent();

    // Use this for initialization
    void Start ()
    {
        GetComponent<BoxCollider2D>().isTrigger = true;

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Enter.Invoke();
    }

    void OnTriggerStay2D(Collider2D other)
    {
        Stay.Invoke();
    }

    void OnTriggerExit2D(Collider2D other)
    {
        Exit.Invoke();
    }

}
