/*
 * A two-choice message dialog. It registers itself with the injected MessageManager on Start and
 * unregisters on destroy. ShowMessage fills the texts, subscribes to both buttons and shows the
 * panel. Either click runs its choice action, hides the panel, marks it finished and clears both
 * subscriptions, so the next message binds fresh ones.
 */
using Zenject;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class MessageController : MonoBehaviour,ITwoChoiceMessageHandler
{
    [Inject]
    MessageManager _mm;

    public Text MessageText;
    public Text Button1Text;
    public Text Button2Text;
    public Button Button1;
    public Button Button2;

    CompositeDisposable _cd=new CompositeDisposable();

    bool isFinish;
    public bool IsFinish()
    {
        return isFinish;
    }
    public bool IsShowing()
    {
        return gameObject.activeSelf;
    }

    public void ShowMessage(MessageManager.TwoChoiceMessage message)
    {
        MessageText.text = message.Message;
        Button1Text.text = message.ChoiceATitle;
        Button2Text.text = message.ChoiceBTitle;
        Button1.OnClickAsObservable().Subscribe(_ => {
            message.ChoiceAAction?.Invoke();
            gameObject.SetActive(false);
            isFinish = true;
            // Clearing disposes both buttons' subscriptions, so the other choice for this message
            // can no longer fire.
            _cd.Clear();
        }).AddTo(_cd);
        Button2.OnClickAsObservable().Subscribe(_ => {
            message.ChoiceBAction?.Invoke();
            gameObject.SetActive(false);
            isFinish = true;
            _cd.Clear();
        }).AddTo(_cd);
        // Each shown message starts unfinished. IsShowing simply mirrors whether this object is
        // active.
        isFinish = false;
        gameObject.SetActive(true);
    }
    // Use this for initialization
    void Start () {
        // The panel starts hidden until ShowMessage activates it.
        gameObject.SetActive(false);
        _mm.SetCurrentTwoChoiceMessageHandler(this);
	}
    private void OnDestroy()
    {
        _mm.DropCurrentTwoChoiceMessageHandler(this);
    }

}
