/*
 * Counts enables and shows the count as n/6 in tt. On the sixth enable, it activates afterthing
 * and endThing and calls OnComplete on endThing's NodeCompleteAction.
 */
using UnityEngine;
using UnityEngine.UI;

public class TongJiShuZhi : MonoBehaviour
{
    int count;

    public Text tt;
    public GameObject afterthing;
    public GameObject endThing;

    void OnEnable(){
        count++;
        tt.text = count + "/6";
        if (count == 6)
        {
           
            afterthing.SetActive(true);
            endThing.SetActive(true);
            endThing.GetComponent<NodeCompleteAction>().OnComplete();
        }

       
    }
}
