/*
 * Each time this object is enabled, it swaps the background, distant view and both cloud images to
 * their night sprites, then activates the mengBan object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeToNight : MonoBehaviour
{
    public Image beiJing;
    public Image yuanJing;
    public Image yun1;
    public Image yun2;
    public GameObject mengBan;

    public Sprite beijing_yejian;
    public Sprite yuanJing_yejian;
    public Sprite yun1_yejian;
    public Sprite yun2_yejian;

    void OnEnable()
    {
        beiJing.sprite = beijing_yejian;
        yuanJing.sprite = yuanJing_yejian;
        yun1.sprite = yun1_yejian;
        yun2.sprite = yun2_yejian;
        mengBan.SetActive(true);
        
    }
}
