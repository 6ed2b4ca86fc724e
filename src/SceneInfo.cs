/*
 * Level asset that adds the number LevelManager uses as its key.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "创建关卡")]
public class SceneInfo : SceneInfoBase
{
    public int Level;
}
