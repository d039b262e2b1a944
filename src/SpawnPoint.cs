/*
 * Marks a player spawn location in the editor with one icon per player, One to Four; any other
 * index draws nothing, and nothing is done at runtime.
 */
using UnityEngine;
using XInputDotNetPure;

public class SpawnPoint : MonoBehaviour
{
    [SerializeField]
    private PlayerIndex index;

    void OnDrawGizmos()
    {
        switch (index)
        {
            case PlayerIndex.One:
                Gizmos.DrawIcon(this.transform.position, "spawn1.psd");
                break;
            case PlayerIndex.Two:
                Gizmos.DrawIcon(this.transform.position, "spawn2.psd");
                break;
            case PlayerIndex.Three:
                Gizmos.DrawIcon(this.transform.position, "spawn3.psd");
                break;
            case PlayerIndex.Four:
                Gizmos.DrawIcon(this.transform.position, "spawn4.psd");
                break;
            default:
                break;
        }
    }
}
