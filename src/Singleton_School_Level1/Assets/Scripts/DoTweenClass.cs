/*
 * Animates a GameObject's local position, local scale, local rotation or UISprite colour alpha
 * from a given start value to an end value over a duration, using DOTween's generic getter/setter
 * tweens. The getters return the captured start argument, so each tween begins at that value
 * rather than at the object's current state. The overloads that take Switch follow one pattern:
 * true activates the object first and attaches no completion callback; false leaves it as is and
 * calls the callback with the object and false when the tween ends. SwitchObject matches
 * callbackDelegate's shape, so it can be passed as that callback to deactivate the object at the
 * end.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Dotween动画类
/// </summary>
public class DoTweenClass
{
    /// <summary>
    /// Signature for end-of-tween callbacks; it receives the tweened object and the Switch value
    /// the tween was started with.
    /// </summary>
    public delegate void callbackDelegate(GameObject obj,bool Switch);
    public void tweenPos(GameObject obj, Vector3 StartPos, Vector3 Endpos,float Timer,callbackDelegate callback,bool Switch)
    {
        if (Switch)
        {
            obj.SetActive(Switch);
        }
        var tweener = DOTween.To(() =>
        {
            return StartPos;
        }, j =>
        {
            obj.transform.localPosition = j;
        }, Endpos, Timer);
        // The callback is attached only on the false path, so passing null as callback is harmless
        // when Switch is true.
        if (!Switch)
        {
            tweener.OnComplete(() =>
            {
                callback(obj, Switch);
            });
        }
    }
    /// <summary>
    /// Variant without activation logic: it always runs action on completion, so action must not be
    /// null.
    /// </summary>
    public void tweenPos(GameObject obj,Vector3 StartPos,Vector3 Endpos,float Timer,System.Action action)
    {
        var tweener = DOTween.To(() =>
        {
            return StartPos;
        }, j =>
        {
            obj.transform.localPosition = j;
        }, Endpos, Timer);
        tweener.OnComplete(() =>
        {
            action();
        });
    }
    public void tweenLocal(GameObject obj, Vector3 StartLocal, Vector3 EndLocal, float Timer, callbackDelegate callback,bool Switch)
    {
        if (Switch)
        {
            obj.SetActive(Switch);
        }
        var tweener = DOTween.To(() =>
        {
            return StartLocal;
        }, j =>
        {
            // Drives scale, not position; for example, an end value of Vector3.zero shrinks the
            // object to nothing.
            obj.transform.localScale = j;
        }, EndLocal, Timer);
        if (!Switch)
        {
            tweener.OnComplete(() =>
            {
                callback(obj, Switch);
            });
        }
    }
    /// <summary>
    /// 旋转动画
    /// </summary>
    public void tweenRotate(GameObject obj, Quaternion StartRotate, Vector3 EndRotate, float Timer, callbackDelegate callback,bool Switch)
    {
        if (Switch)
        {
            obj.SetActive(Switch);
        }
        // DOTween's Quaternion overload takes the end value as Euler angles, so EndRotate is in
        // degrees, such as (0, 90, 0).
        var tweener = DOTween.To(() =>
        {
            return StartRotate;
        }, j =>
        {
            obj.transform.localRotation = j;
        }, EndRotate, Timer);
        if (!Switch)
        {
            tweener.OnComplete(() =>
            {
                callback(obj, Switch);
            });
        }
    }
    /// <summary>
    /// EndAlpha is an int converted to DOTween's float alpha, so the fade ends at a whole alpha
    /// such as 0 or 1; obj must carry a UISprite, which the setter looks up on every update.
    /// </summary>
    public void tweenAlpha(GameObject obj,Color StartAlpha,int EndAlpha,float Timer,callbackDelegate callback,bool Switch)
    {
        if (Switch)
        {
            obj.SetActive(Switch);
        }
        var tweener = DOTween.ToAlpha(() =>
        {
            return StartAlpha;
        }, j =>
        {
            obj.GetComponent<UISprite>().color = j;
        }, EndAlpha, Timer);
        if (!Switch)
        {
            tweener.OnComplete(() =>
            {
                callback(obj, Switch);
            });
        }
    }
    public void tweenAlpha(GameObject obj, Color StartAlpha, int EndAlpha, float Timer)
    {
        DOTween.ToAlpha(() =>
        {
            return StartAlpha;
        }, j =>
        {
            obj.GetComponent<UISprite>().color = j;
        }, EndAlpha, Timer);
    }
    public void SwitchObject(GameObject obj,bool Switch)
    {
        obj.SetActive(Switch);
    }
}
