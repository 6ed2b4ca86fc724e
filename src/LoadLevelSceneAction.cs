/*
 * A node action that asks the injected LevelManager to load levelId, then marks itself finished
 * right after the call.
 */
using Zenject;

public class LoadLevelSceneAction : NodeCompleteAction
{
    [Inject]
    private LevelManager _lm;

    public int levelId;

    public override string GetTypeName()
    {
        return "通用/加载关卡";
    }

    public override void OnComplete()
    {
        _lm.LoadLevel(levelId);
        FinishActing = true;
    }
}
