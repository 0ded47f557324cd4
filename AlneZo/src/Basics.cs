/*
 * On Start, sets up DOTween and begins two endless yoyo tweens that move each cube by a relative
 * offset of (-2, 2, 0) over one second and back, one through DOMove and one through a generic
 * getter/setter tween.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    void Start() {
		DOTween.Init(recycleAllByDefault: false, useSafeMode: true, logBehaviour: LogBehaviour.ErrorsOnly);
        cubeA.DOMove(
            new Vector3(-2f, 2f, 0f), 1f
        ).SetRelative().SetLoops(-1, LoopType.Yoyo);
        DOTween.To(()=> cubeB.position, x=> cubeB.position = x, new Vector3(-2f, 2f, 0f), 1f
        ).SetRelative().SetLoops(-1, LoopType.Yoyo);         
    }
}
