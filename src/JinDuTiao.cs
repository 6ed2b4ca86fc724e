/*
 * Each enable adds 0.1 to jd's fill amount. When the fill reads exactly 1, afterthing is
 * activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class JinDuTiao : MonoBehaviour
{
    public Image jd;
    public GameObject afterthing;
  
    void OnEnable()
    {
        jd.fillAmount += 0.1f;
        if (jd.fillAmount == 1)
        {
            Debug.Log("00000000000000");
            afterthing.SetActive(true);
        }
    }
}
