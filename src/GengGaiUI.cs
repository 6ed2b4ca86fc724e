/*
 * On enable, shows a button reached by a fixed child path under UICanvas and points its
 * ActivationAction lists at that button and a level target found under SceneCanvas. On destroy, it
 * re-shows the button if the button is hidden and the loaded level24Cleared value is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GengGaiUI : MonoBehaviour
{
    void OnEnable()
    {
        GameObject button = GameObject.Find("UICanvas").transform.GetChild(1).GetChild(1).GetChild(4).GetChild(7).gameObject;
        button.SetActive(true);
        GameObject levelTarget = GameObject.Find("SceneCanvas").transform.GetChild(1).GetChild(0).GetChild(1).GetChild(1).GetChild(0).gameObject;
        // Overwriting index 0 instead of adding again keeps ActivateGos at one entry across
        // repeated enables.
        if (button.GetComponent<ActivationAction>().ActivateGos.Count == 0)
        {
            button.GetComponent<ActivationAction>().ActivateGos.Add(levelTarget);
        }
        else
        {
            button.GetComponent<ActivationAction>().ActivateGos[0] = levelTarget;
        }
        if (button.GetComponent<ActivationAction>().DeactivateGos.Count == 0)
        {
            button.GetComponent<ActivationAction>().DeactivateGos.Add(button);
            button.GetComponent<ActivationAction>().DeactivateGos.Add(levelTarget);
        }
        else
        {
            // This branch needs DeactivateGos to already hold at least two entries, as left by an
            // earlier first pass.
            button.GetComponent<ActivationAction>().DeactivateGos[0] = button;
            button.GetComponent<ActivationAction>().DeactivateGos[1] = levelTarget;
        }
    }

    private void OnDestroy()
    {
        GameObject button = GameObject.Find("UICanvas").transform.GetChild(1).GetChild(1).GetChild(4).GetChild(7).gameObject;
        if (!button.active && CQ.LoadGameData("level24Cleared", 0) == 0)
        {
            button.SetActive(true);
        }
    }
}
