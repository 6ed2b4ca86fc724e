/*
 * Each time the object is enabled, there is a one-in-three chance that one random entry of gos is
 * activated.
 */
using UnityEngine;

public class CQRandomActiveGo : MonoBehaviour
{
    public GameObject[] gos;

    private void OnEnable()
    {
        if(Random.Range(0,3) == 0)//3分之1的几率生成道具
        { 
            // The integer Random.Range excludes its maximum, so any index from 0 to gos.Length - 1
            // can be picked.
            gos[Random.Range(0, gos.Length)].SetActive(true);
        }
    }
}
