/*
 * Resets huangdi's anchored position to (0, 0) every frame, undoing any other movement.
 */
using UnityEngine;

public class SetHuangDiPosition : MonoBehaviour {

    public RectTransform huangdi;

    private void Update()
    {
        huangdi.anchoredPosition = new Vector2(0, 0);
    }
}
