/*
 * Pulses the child Plane's scale forever. It grows to 0.08 over 0.3 s, then SetOff shrinks it to
 * 0.05 over 0.3 s and restarts the grow tween, each step chained through OnComplete.
 */
using UnityEngine;
using DG.Tweening;

public class FlagShake : MonoBehaviour
{
    private GameObject m_Plane;
   
    void Start()
    {
        m_Plane = this.transform.FindChild("Plane").gameObject;
        tweenLocal_back(m_Plane, m_Plane.transform.localScale, Vector3.one * 0.08f, 0.3f);
    }

    public void tweenLocal_back(GameObject obj, Vector3 StartScale, Vector3 EndScale, float Timer) //Shake the action
    {
        // The getter returns the captured StartScale, so each tween starts from the scale it was
        // given.
        DOTween.To(() => StartScale,
            j => {obj.transform.localScale = j; }
            , EndScale, Timer).OnComplete(() => { SetOff(obj); });
    }

    private void SetOff(GameObject obj)
    {
        DOTween.To(() => obj.transform.localScale,
            j => { obj.transform.localScale = j; }
            , Vector3.one * 0.05f, 0.3f).OnComplete(() => {
                tweenLocal_back(m_Plane, m_Plane.transform.localScale, Vector3.one * 0.08f, 0.3f);
            });
    }
}
