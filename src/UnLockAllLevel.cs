/*
 * Writes 24 to the nowlockLevel PlayerPrefs key, then switches SelectRoot off and on so its enable
 * handlers run again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnLockAllLevel : MonoBehaviour {

	public GameObject SelectRoot;
    public int lockLevelNumber;

    public void OnLockAllLevel()
    {

        PlayerPrefs.SetInt("nowlockLevel", 24);
        SelectRoot.SetActive(false);
        SelectRoot.SetActive(true);
    }
}
