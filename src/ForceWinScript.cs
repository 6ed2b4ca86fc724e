/*
 * Forces a win through the injected scene manager, then passes 25 under the nowlockLevel key to
 * CQ.SaveGameDic.
 */
using Zenject;
using UnityEngine;
public class ForceWinScript:MonoBehaviour {
    [Inject]
    GameSceneManager _gsm;

    public void WinGame()
    {
        _gsm.Win(0);
        CQ.SaveGameDic("nowlockLevel", 25);
    }

}
