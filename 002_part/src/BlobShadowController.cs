/*
 * Each frame, keeps this object a fixed height above its parent, facing straight down and turned
 * with the parent's heading.
 */
using UnityEngine;

public class BlobShadowController : MonoBehaviour
{

    void Update ()
    {
        transform.position = transform.parent.position + (Vector3.up * 8.246965f);

        transform.rotation = Quaternion.LookRotation (-Vector3.up, transform.parent.forward);
    }
}
