/*
 * Shows the first child as a highlight while a Player stays in this trigger. It invokes a
 * configurable event whenever that player's IsActionButtonDown is true.
 */
using UnityEngine;
using UnityEngine.Events;

public class InteractiveButton : MonoBehaviour {

	[System.Serializable]
	public class InteractiveButtonEvent : UnityEvent {}

	[SerializeField]
	private InteractiveButtonEvent buttonevent = new InteractiveButtonEvent ();

	private bool enableHighlight;
	private bool clearHighlight;

	public InteractiveButtonEvent press {
		set{ buttonevent = value; }
		get { return buttonevent; }
	}

	void FixedUpdate () {
		transform.GetChild (0).gameObject.SetActive (enableHighlight);
		// The highlight switches off only after a whole FixedUpdate passes with no stay callback
		// resetting clearHighlight, so it lingers briefly after the player leaves.
		if (clearHighlight)
			enableHighlight = false;
		clearHighlight = true;
	}

	void Press()
	{
		buttonevent.Invoke ();
	}

	void OnTriggerStay2D(Collider2D other)
	{
		if (other.CompareTag ("Player")) {
			enableHighlight = true;
			clearHighlight = false;
			if(other.GetComponent<UnityStandardAssets._2D.Platformer2DUserControl>().IsActionButtonDown)
				Press();
		}
	}
}
