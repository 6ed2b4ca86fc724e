using UnityEngine;
using UnityEngine.UI;

public class GengGaiUI : MonoBehaviour
{
    void OnEnable()
    {
        GameObject go2 = GameObject.Find("UICanvas").transform.GetChild(1).GetChild(1).GetChild(4).GetChild(7).gameObject;
        go2.SetActive(true);
        GameObject go1 = GameObject.Find("SceneCanvas").transform.GetChild(1).GetChild(0).GetChild(1).GetChild(1).GetChild(0).gameObject;
        if (go2.GetComponent<ActivationAction>().ActivateGos.Count == 0)
        {
            go2.GetComponent<ActivationAction>().ActivateGos.Add(go1);
        }
        else
        {
            go2.GetComponent<ActivationAction>().ActivateGos[0] = go1;
        }
        if (go2.GetComponent<ActivationAction>().DeactivateGos.Count == 0)
        {
            go2.GetComponent<ActivationAction>().DeactivateGos.Add(go2);
            go2.GetComponent<ActivationAction>().DeactivateGos.Add(go1);
        }
        else
        {
            go2.GetComponent<ActivationAction>().DeactivateGos[0] = go2;
            go2.GetComponent<ActivationAction>().DeactivateGos[1] = go1;
        }
    }

    private void OnDestroy()
    {
        GameObject go2 = GameObject.Find("UICanvas").transform.GetChild(1).GetChild(1).GetChild(4).GetChild(7).gameObject;
        if (!go2.active && CQ.LoadGameData("level24Cleared", 0) == 0)
        {
            go2.SetActive(true);
        }
    }
}
