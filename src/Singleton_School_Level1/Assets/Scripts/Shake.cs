/*
 * Makes an object pulse between scale 10 and 15, each leg lasting 0.3 s, by chaining a grow tween
 * into a shrink tween and back again. IsShake is read when each shrink starts; once it is false,
 * the object finishes that shrink at scale 10 and the loop ends.
 */
using DG.Tweening;
using UnityEngine;

public class Shake : MonoBehaviour
{
    public bool IsShake;
    void Start()
    {
        gameObject.transform.localScale = Vector3.one * 10f;
        tweenLocal_back(gameObject, transform.localScale, Vector3.one * 15f, 0.3f);
        IsShake = true;
    }
    public void tweenLocal_back(GameObject obj, Vector3 StartScale, Vector3 EndScale, float Timer)
    {
        var tweener = DOTween.To(() =>
        {
            return StartScale;
        }, j =>
        {
            obj.transform.localScale = j;
        }, EndScale, Timer);
        tweener.OnComplete(() =>
        {
            SetOff(obj);
        });
    }
    private void SetOff(GameObject obj)
    {
        var tweener = DOTween.To(() =>
        {
            // The getter reads the current scale, so the shrink starts from wherever the grow
            // tween ended.
            return obj.transform.localScale;
        }, j =>
        {
            obj.transform.localScale = j;
        }, Vector3.one * 10f, 0.3f);
        if (IsShake)
        {
            tweener.OnComplete(() =>
            {
                tweenLocal_back(gameObject, transform.localScale, Vector3.one * 15f, 0.3f);
            });
        }
    }
}
