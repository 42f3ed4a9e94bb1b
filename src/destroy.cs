/*
 * DoDestroy removes the whole GameObject this component is on, not just the component.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    public void DoDestroy() {
        Destroy(gameObject);
    }
}
