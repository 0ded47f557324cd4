/*
 * Tweens the target up to y 2 while turning, then flattens its y scale, with a relative 4-unit x
 * drift over the whole 2 s, looping four times yoyo.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        Sequence sequence = DOTween.Sequence();

        sequence.Append(target.DOMoveY(2, 1));
        sequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        sequence.Append(target.DOScaleY(.2f, 1));

        sequence.Insert(0, target.DOMoveX(4, sequence.Duration()).SetRelative());

        sequence.SetLoops(4, LoopType.Yoyo);
    }
}
