/*
 * Pairs each portal with another object tagged "Portal" that shares its ID, and remembers the last
 * player to enter its trigger. DoPortal moves that player to the paired portal's position and
 * plays exit particles there, while SpawnParticles plays entry particles here.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class Portal : MonoBehaviour {

    [SerializeField]
    private int id;

    public int ID
    {
        get {
            return this.id;
        }
    }

    private Transform otherPortal;
    private Transform activator;
    [SerializeField]
    private Transform portalEntry;
    [SerializeField]
    private Transform portalExit;

	// Use this for initialization
	void Start ()
    {
        GameObject[] portals = GameObject.FindGameObjectsWithTag("Portal");
        for(int i = 0; i < portals.Length; i++)
        {
            // Takes the first other portal with the same ID; the GameObject comparison keeps a
            // portal from pairing with itself.
            if (portals[i].GetComponent<Portal>().ID == this.id && portals[i].gameObject != this.gameObject)
            {
                this.otherPortal = portals[i].transform;
                break;
            }
        }
        this.GetComponent<BoxCollider2D>().isTrigger = true;
	}

    public void DoPortal()
    {
        if (activator != null)
        {
           activator.position = otherPortal.position;
           
            Transform part = Instantiate(portalExit);
            part.position = otherPortal.position;
            Destroy(part.gameObject, 2f);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
            activator = other.transform;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
            activator = other.transform == activator ? null : activator;
    }

    public void SpawnParticles()
    {
        Transform part = Instantiate(portalEntry);
        part.position = this.transform.position;
        Destroy(part.gameObject, 2f);
    }
}
