/*
 * At Start, sets this object's Image alpha hit-test threshold, so clicks on pixels with lower
 * alpha are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetAlphaHitTestMinimumThreshold : MonoBehaviour {
    public float AlphaHitTestMinimumThreshold;
    void Start () {
        GetComponent<Image>().alphaHitTestMinimumThreshold = AlphaHitTestMinimumThreshold;
	}
}
