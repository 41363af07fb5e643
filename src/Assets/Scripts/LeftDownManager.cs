/*
 * Slides two child panels of the lower-left UI in and out with 0.3-second position tweens through
 * a DoTweenClass helper. Awake stores a static instance so other code can call SwitchLeftDown,
 * which moves both panels and then loads or resets the Pathing component.
 */
using UnityEngine;

public class LeftDownManager : MonoBehaviour {
    private static LeftDownManager instance;
    public GameObject Pathing;
    public GameObject SpeedShowGroud;
    private DoTweenClass doTweenClass;
    public static LeftDownManager Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        // Only the first instance to awake is kept; later ones still run Init but are not
        // reachable through Instance.
        if (null == instance)
        {
            instance = this;
        }
        Init();
    }

    private void Init()
    {
        doTweenClass = new DoTweenClass();
        // Both children must sit directly under this transform with these exact names, or the
        // .gameObject access throws.
        Pathing = transform.FindChild("Pathing").gameObject;
        SpeedShowGroud = transform.FindChild("SpeedShowGroud").gameObject;
    }
    /// <summary>
    /// 巡检内容显示隐藏
    /// </summary>
    /// <param name="Switch"></param>
    public void SwitchPathing(bool Switch)
    {
        if (Switch)
        {
            // The target keeps the current y and sets x to half the sprite width; width is an int,
            // so 201 gives x = 100.
            doTweenClass.tweenPos(Pathing, Pathing.transform.localPosition,
                Vector3.up * Pathing.transform.localPosition.y + Vector3.right * Pathing.GetComponent<UISprite>().width / 2,
                0.3f, null, true);
        }
        else
        {
            // Hiding moves x to minus half the width minus 50, e.g. -150 for width 200, and passes
            // SwitchObject as the callback.
            doTweenClass.tweenPos(Pathing, Pathing.transform.localPosition,
                Vector3.up * Pathing.transform.localPosition.y + Vector3.left * (Pathing.GetComponent<UISprite>().width / 2 + 50),
                0.3f, doTweenClass.SwitchObject, false);
        }
    }
    /// <summary>
    /// 调速按扭开关
    /// </summary>
    /// <param name="Switch"></param>
    public void SwitchSpeedShowGroud(bool Switch)
    {
        if (Switch)
        {
            // Unlike Pathing, y here is fixed at 30 rather than kept.
            doTweenClass.tweenPos(SpeedShowGroud, SpeedShowGroud.transform.localPosition,
                Vector3.right * (SpeedShowGroud.GetComponent<UISprite>().width / 2) + Vector3.up * 30,
                0.3f, null, true);
        }
        else
        {
            doTweenClass.tweenPos(SpeedShowGroud, SpeedShowGroud.transform.localPosition,
                Vector3.left * (SpeedShowGroud.GetComponent<UISprite>().width / 2 + 50) + Vector3.up * 30,
                0.3f, doTweenClass.SwitchObject, false);
        }
    }

    /// <summary>
    /// 左下角界面的开关
    /// </summary>
    /// <param name="_Switch"></param>
    public void SwitchLeftDown(bool _Switch)
    {
        if (_Switch)
        {
            SwitchPathing(true);
            SwitchSpeedShowGroud(true);
            // The route id is read from LeftBtnManager at the time of the call.
            Pathing.GetComponent<Pathing>().InitInfo(LeftBtnManager.Instance.Routeid);
        }
        else
        {
            SwitchPathing(false);
            SwitchSpeedShowGroud(false);
            Pathing.GetComponent<Pathing>().InitState();
        }
    }

  
}
