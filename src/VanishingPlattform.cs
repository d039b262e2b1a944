/*
 * Switches a platform on and off by enabling its BoxCollider2D and tinting every child sprite. In
 * timed mode it alternates between ActiveTime and InactiveTime. Otherwise Trigger(time) turns it
 * on, and it stays on until the time runs out and then stays off.
 */
using UnityEngine;

public class VanishingPlattform : MonoBehaviour {

    [SerializeField]
    private bool timed;
    [SerializeField, Range(0,10)]
    private float ActiveTime;
    [SerializeField, Range(0,10)]
    private float InactiveTime;
    [SerializeField]
    private float passedTime;

    [SerializeField]
    private Color activeColor = Color.white, inactiveColor = Color.red;

    [SerializeField]
    private bool isActive = true;

    private bool triggerWorking;
    private float triggerTime;

   
	// Use this for initialization
	void Start () {

        if(isActive)
        {
            this.SetChildColor(activeColor);
            this.GetComponent<BoxCollider2D>().enabled = isActive;
        }
        else
        {
            this.SetChildColor(inactiveColor);
            this.GetComponent<BoxCollider2D>().enabled = isActive;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (timed)
        {
            if (isActive)
            {
                if(passedTime >= ActiveTime)
                {
                    // Subtracting rather than zeroing keeps the overshoot: with ActiveTime 2 and
                    // passedTime 2.03, the next phase starts at 0.03. A phase with duration 0 ends
                    // on the first frame it is checked.
                    passedTime -= ActiveTime;
                    isActive = !isActive;
                    this.SetChildColor(inactiveColor);
                    this.GetComponent<BoxCollider2D>().enabled = isActive;
                }
            }
            else if (passedTime >= InactiveTime)
            {
                passedTime -= InactiveTime;
                isActive = !isActive;
                this.SetChildColor(activeColor);
                this.GetComponent<BoxCollider2D>().enabled = isActive;
            }
            passedTime += Time.deltaTime;
        }
        else
        {
            // State is applied before the countdown check, so the platform turns off one frame
            // after triggerTime reaches 0. triggerWorking stays set, so the off state keeps being
            // applied.
            if(triggerWorking)
            {
                this.GetComponent<BoxCollider2D>().enabled = isActive;
                this.SetChildColor(isActive ? activeColor : inactiveColor);
                if(triggerTime <= 0)
                {
                    isActive = false;
                }
                triggerTime -= Time.deltaTime;
            }
        }
	}

    void SetChildColor(Color color)
    {
        for(int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).GetComponent<SpriteRenderer>().color = color;
    }

    public void Trigger(float time)
    {
        this.isActive = true;
        this.triggerWorking = true;
        this.triggerTime = time;
    }
}
