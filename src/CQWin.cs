/*
 * Handles a level win. If BagCon's duseDieOrWin flag is clear, OnComplete plays the win sound and
 * saves the endislock and starislock flags. It then calls BagCon's WinOrDieHidePanel and
 * GameSceneManager's Win, and on the level's first clear it advances the unlock progress. If the
 * flag is set, winPending stays true and Update reruns OnComplete after StartDelay once the flag
 * clears.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class CQWin : NodeCompleteAction
{
    [Inject]
    private SQLHandler _sqlHandler;
    [Inject]
    private GameSceneManager gsm;
    [Inject]
    private LevelManager lm;

    bool winPending=false;
    public int tujianIndex;
    public int starIndex;

    public override string GetTypeName()
    {
        return "沙雕系/胜利";
    }

    public override void OnComplete()
    {
        winPending = true;
        // isCon is cleared even when the win is deferred.
        BagCon.instance.isCon = false;
        if (!BagCon.instance.duseDieOrWin)
        {
            SoundController.instance.PlaySoundEffect(SoundController.instance.acs[2], loop: false, 1);
            CQ.SaveGameDic("endislock" + tujianIndex, 1);
            CQ.SaveGameDic("starislock" + starIndex, 1);
            winPending = false;
            BagCon.instance.WinOrDieHidePanel();
            gsm.Win(tujianIndex);
            FinishActing = true;
            // The Cleared key is checked for existence, so replaying a cleared level never
            // advances unlock progress again.
            if (!CQ.checkKeyExist("level" + lm.nowlevel + "Cleared"))
            {
                CQ.SaveGameDic("level" + lm.nowlevel + "Cleared", 1);
                unLockLevel();
            }
        }
        FinishActing = true;
    }

    private void Update()
    {
        if(winPending && !BagCon.instance.duseDieOrWin)
        {
            winPending = false;
            // winPending is cleared before Invoke so only one retry is scheduled; if the flag is
            // set again by then, OnComplete sets winPending once more.
            Invoke("OnComplete", StartDelay);
        }
    }

    private void unLockLevel()
    {
        // A stored 0 sets the LevelNewCheck flags for 2, 3 and 4 and jumps nowlockLevel to 3.
        if (CQ.LoadGameData("nowlockLevel") == 0)
        {
            CQ.SaveGameDic("LevelNewCheck" + 2, 1);
            CQ.SaveGameDic("LevelNewCheck" + 3, 1);
            CQ.SaveGameDic("LevelNewCheck" + 4, 1);
            CQ.SaveGameDic("nowlockLevel", 3);
            return;
        }
        if (CQ.LoadGameData("nowlockLevel") != 23)
        {
            // nowlockLevel is read again after this save, so 5 becomes 6 and LevelNewCheck7 is
            // set.
            CQ.SaveGameDic("nowlockLevel", CQ.LoadGameData("nowlockLevel") + 1);
            CQ.SaveGameDic("LevelNewCheck" + (CQ.LoadGameData("nowlockLevel") + 1), 1);
        }
        else
        {
            // At 23, the move to 24 needs all 67 flags starislock0 to starislock66 to be 1; the
            // first that is not returns without a change.
            for (int i = 0; i <= 66; i++)
            {
                bool starUnlocked = CQ.LoadGameData("starislock" + i, 0) == 1;
                Debug.Log(starUnlocked);
                if (!starUnlocked)
                { 
                    return;
                }
            }
            CQ.SaveGameDic("nowlockLevel", 24);
            CQ.SaveGameDic("LevelNewCheck" + 25, 1);
        }
    }
}
