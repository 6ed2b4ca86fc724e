using Zenject;
using UnityEngine;
public class ForceWinScript:MonoBehaviour {
    [Inject]
    GameSceneManager _glm;

    public void WinGame()
    {
        _glm.Win(0);
        CQ.SaveGameDic("nowlockLevel", 25);
    }

}
