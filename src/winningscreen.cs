/*
 * Singleton that shows a winner's image by enabling the child Image whose position matches the
 * controller's player index.
 */
using UnityEngine;
using UnityEngine.UI;

public class winningscreen : MonoBehaviour
{
    public static winningscreen Instance;

    private void Start()
    {
        Instance = this;
    }

    public void ShowWinning(XInputDotNetPure.PlayerIndex index)
    {
        transform.GetChild((int)index).GetComponent<Image>().enabled = true;
    }
}
