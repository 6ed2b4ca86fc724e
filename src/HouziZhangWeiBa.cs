/*
 * For the first four enables (count 0 to 3), moves WeiBa down 50 units each time. From the fifth
 * enable on, it activates DianjiWeiBa instead.
 */
using UnityEngine;

public class HouziZhangWeiBa : MonoBehaviour
{

    public RectTransform WeiBa;
    int count;
    public GameObject DianjiWeiBa;
    void OnEnable()
    {
        if (count<4)
        {
            WeiBa.anchoredPosition = new Vector2(WeiBa.anchoredPosition.x, WeiBa.anchoredPosition.y - 50);
        }
        else
        {
            DianjiWeiBa.SetActive(true);
        }
        count++;
    }
}
