/*
 * Loops forever: moves to local x -94 over 1 s, flips to x scale -1, moves to x 801, then flips
 * back, each flip taking 0.3 s.
 */
using UnityEngine;
using DG.Tweening;
public class g6_fly : MonoBehaviour
{
    public Sequence s;
    void Start()
    {
        s = DOTween.Sequence();
        s.Append(transform.DOLocalMoveX(-94, 1));
        s.Append(transform.DOScaleX(-1,0.3f));
        s.Append(transform.DOLocalMoveX(801, 1));
        s.Append(transform.DOScaleX(1,0.3f));
        s.SetLoops(-1);
    }
}
