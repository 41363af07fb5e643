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
    public void tweenLocal_back(GameObject obj, Vector3 StartPos, Vector3 EndPos, float Timer)
    {
        var v1 = DOTween.To(() =>
        {
            return StartPos;
        }, j =>
        {
            obj.transform.localScale = j;
        }, EndPos, Timer);
        v1.OnComplete(() =>
        {
            SetOff(obj);
        });
    }
    private void SetOff(GameObject obj)
    {
        var v1 = DOTween.To(() =>
        {
            return obj.transform.localScale;
        }, j =>
        {
            obj.transform.localScale = j;
        }, Vector3.one * 10f, 0.3f);
        if (IsShake)
        {
            v1.OnComplete(() =>
            {
                tweenLocal_back(gameObject, transform.localScale, Vector3.one * 15f, 0.3f);
            });
        }
    }
}
