/*
 * At start, casts a ray straight down up to 100 units and places shadowPlane 0.1 above the hit
 * point. The plane grows with height: 0.1 + distance / scale, capped at 0.3. For example, distance
 * 10 with scale 10 gives 0.2.
 */
using UnityEngine;

public class RaycastShadow : MonoBehaviour
{
	public GameObject shadowPlane;
    public float scale = 10;
    void Start()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -Vector3.up, out hit, 100))
        {
            shadowPlane.transform.position = hit.point + new Vector3(0, 0.1f, 0);
            float localScale = Mathf.Min(0.1f + (Vector3.Distance(transform.position, hit.point) / scale), 0.3f);
            shadowPlane.transform.localScale = new Vector3(localScale, localScale, localScale);
        }
    }
}
