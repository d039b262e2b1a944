/*
 * Drives a seesaw of two platforms hanging from two anchors, reading each platform's WippePlatform
 * occupancy flag. Each frame it redraws the ropes and beam with line renderers, then moves the
 * platforms by equal and opposite vertical steps. With nobody aboard they drift 0.01 per frame
 * back toward equal height; with one player that side sinks 0.05 per frame until the other
 * platform's local y reaches -Block; with two players nothing moves. Start must run before Update,
 * since it caches the LineRenderers on this object and both anchors.
 */
using UnityEngine;

public class WippeBase : MonoBehaviour
{
    [SerializeField]
    Transform Anker1;

    [SerializeField]
    Transform Anker2;

    [SerializeField]
    Transform Wippe1;

    [SerializeField]
    Transform Wippe2;

    LineRenderer lineRendererBase;
    LineRenderer lineRenderer1;
    LineRenderer lineRenderer2;

    /// <summary>
    /// The rising platform stops once its local y reaches -Block, e.g. -1 with the default of 1.
    /// </summary>
    [SerializeField]
    int Block = 1;

    void Start()
    {
        lineRendererBase = GetComponent<LineRenderer>();
        lineRenderer1 = Anker1.GetComponent<LineRenderer>();
        lineRenderer2 = Anker2.GetComponent<LineRenderer>();
    }

    void Update()
    {
        lineRenderer1.SetPosition(0, Wippe1.position);
        lineRenderer1.SetPosition(1, Anker1.position);

        lineRenderer2.SetPosition(0, Wippe2.position);
        lineRenderer2.SetPosition(1, Anker2.position);

        lineRendererBase.SetPosition(0, Anker1.position);
        lineRendererBase.SetPosition(1, Anker2.position);

        bool twouser = Wippe1.GetComponent<WippePlatform>().hasPlayer && Wippe2.GetComponent<WippePlatform>().hasPlayer;
        bool nouser = !Wippe1.GetComponent<WippePlatform>().hasPlayer && !Wippe2.GetComponent<WippePlatform>().hasPlayer;

        if (twouser)
        {
            return;
        }

        if (nouser)
        {
            // Each step closes the gap by 0.02, so a tolerance of 0.01 always catches it: a gap of
            // 0.025 becomes 0.005 and stops instead of overshooting back and forth.
            if (Mathf.Abs(Wippe1.position.y - Wippe2.position.y) <= 0.01f)
            {
                return;
            }

            if (Wippe1.position.y < Wippe2.position.y)
            {
                Wippe1.position += Vector3.up * 0.01f;
                Wippe2.position -= Vector3.up * 0.01f;
            }

            else if (Wippe1.position.y > Wippe2.position.y)
            {
                Wippe1.position -= Vector3.up * 0.01f;
                Wippe2.position += Vector3.up * 0.01f;
            }
            return;
        }

        // Exactly one platform is occupied here.
        if (Wippe1.GetComponent<WippePlatform>().hasPlayer)
        {
            if (Wippe2.localPosition.y >= -Block)
            {
                return;
            }

            Wippe1.position -= Vector3.up * 0.05f;
            Wippe2.position += Vector3.up * 0.05f;
        }
        else
        {
            if (Wippe1.localPosition.y >= -Block)
            {
                return;
            }
            Wippe1.position += Vector3.up * 0.05f;
            Wippe2.position -= Vector3.up * 0.05f;
        }
    }


    private void OnDrawGizmos()
    {

        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(transform.position - Vector3.up * Block, 0.2f);

        // This works out to minus the mean local height of the two platforms, which equal and
        // opposite moves keep fixed. So when one platform stops at -Block, the other sits at
        // -((maxLow - Block) * 2 + Block). For example, both at -2 gives maxLow 2 and a lowest
        // point of -3.
        float maxLow = ((Wippe1.localPosition.y - Wippe2.localPosition.y) / 2) - Wippe1.localPosition.y;
        Gizmos.DrawWireSphere(transform.position - Vector3.up * ((maxLow - Block) * 2 + Block), 0.2f);

        Gizmos.DrawLine(transform.position - Vector3.up * Block, transform.position - Vector3.up * ((maxLow - Block) * 2 + Block));

        Gizmos.color = Color.black;

        Gizmos.DrawLine(Wippe1.position, Anker1.position);
        Gizmos.DrawLine(Anker2.position, Anker1.position);
        Gizmos.DrawLine(Wippe2.position, Anker2.position);
    }
}
