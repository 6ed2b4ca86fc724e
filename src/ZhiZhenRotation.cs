/*
 * While turns are allowed, each enable rotates ZhiZhen 100 degrees further about its local z axis
 * and counts the turn. On the eighth turn, it swaps the sky, both clouds and the distant view to
 * the WanShang sprites. It also shows Mengban, DianMen and DengLong, hides MuQin, ClickMom,
 * ClickDoorLose, Chairs and Armrest, and blocks further turns.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZhiZhenRotation : MonoBehaviour
{

    public RectTransform ZhiZhen;
    public Image TianKong;
    public Image Yun1;
    public Image Yun2;
    public Image YuanJing;
    public Sprite WanShang_TianKong;
    public Sprite WanShang_Yun1;
    public Sprite WanShang_Yun2;
    public Sprite WanShang_YuanJing;

    public GameObject MuQin;
    public GameObject DianMen;
    public GameObject DengLong;
    public GameObject Mengban;

    public GameObject ClickMom;
    public GameObject ClickDoorLose;
    public GameObject Chairs;
    public GameObject Armrest;

    int ClickCount;
    bool CanClick=true;
    void OnEnable()
    {
        if (CanClick)
        {
            // Eight turns add 800 degrees, which is two full turns plus 80. Unity reports
            // localEulerAngles within 0 to 360, so the read value wraps.
            ZhiZhen.localEulerAngles = new Vector3(ZhiZhen.localEulerAngles.x, ZhiZhen.localEulerAngles.y, ZhiZhen.localEulerAngles.z + 100);
            ClickCount++;
            if (ClickCount == 8)
            {
                TianKong.sprite = WanShang_TianKong;
                Yun1.sprite = WanShang_Yun1;
                Yun2.sprite = WanShang_Yun2;
                YuanJing.sprite = WanShang_YuanJing;

                Mengban.SetActive(true);
                MuQin.SetActive(false);
                DianMen.SetActive(true);
                DengLong.SetActive(true);
                ClickMom.SetActive(false);
                ClickDoorLose.SetActive(false);
                Chairs.SetActive(false);
                Armrest.SetActive(false);
                // With CanClick false, later enables do nothing, so the switch runs at most once
                // in this component's lifetime.
                CanClick = false;
            }
        }

    }


    // Update is called once per frame
    void Update()
    {

    }
}
