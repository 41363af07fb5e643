/*
 * Drives an overhead minimap camera and its NGUI panel. Init finds the panel children and the
 * camera, and wires the zoom buttons and the fold toggle to OnClickBut. InitCameraLocation then
 * picks surface or underground mode, which sets the starting orthographic size, the zoom range and
 * step, and whether the player icon is rescaled. Every frame, FollowPeople keeps the camera over
 * PathManager.Instance.people. f_size and v_icon hold the zoom targets between clicks, and
 * AddOrthographicSize tweens the camera and icon toward them.
 */
using UnityEngine;

/// <summary>
/// 小地图随摄像机转动
/// </summary>
public class MiniMapFollow : MonoBehaviour {
    public Camera MiniMapCamera;
    private DoTweenClass doTweenClass;
    private GameObject people;
    private GameObject MiniMapPanel;
    private GameObject MiniMap_BG;
    private GameObject Am_btn;
    private GameObject Na_btn;
    private GameObject MiniMapTog;
    private GameObject MiniMap;
    private GameObject people_icon;
    /// <summary>
    /// Set to true only when InitCameraLocation gets "井上"; it selects the 30–60 zoom range with
    /// icon scaling instead of the 60–132 range.
    /// </summary>
    private bool IsUpOrDown = false;

    /// <summary>
    /// Target orthographic size. It changes at once on each click while the camera is still
    /// tweening, so the range checks test the target, not the current size.
    /// </summary>
    private float f_size;
    /// <summary>
    /// Target icon scale. It starts from the icon's scale at init and moves by 0.05 per axis with
    /// each 3-unit zoom step.
    /// </summary>
    private Vector3 v_icon;

    void Update()
    {
        FollowPeople();
    }

    void Start()
    {
        // OnClickBut and AddOrthographicSize need this helper, so Start must have run before any
        // click.
        doTweenClass = new DoTweenClass();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Children are found by fixed paths, so renaming any of these objects makes Init fail with
        // a null reference.
        MiniMap = transform.FindChild("MiniMap").gameObject;
        Am_btn = transform.FindChild("MiniMap").FindChild("MiniMap_BG").FindChild("Am_btn").gameObject;
        Na_btn = transform.FindChild("MiniMap").FindChild("MiniMap_BG").FindChild("Na_btn").gameObject;
        MiniMapTog = transform.FindChild("MiniMapTog").gameObject;
        MiniMapCamera = GameObject.Find("MiniMapCamera").GetComponent<Camera>();

        // All three controls share OnClickBut, which tells them apart by GameObject name.
        UIEventListener.Get(Am_btn).onClick = OnClickBut;
        UIEventListener.Get(Am_btn).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(Na_btn).onClick = OnClickBut;
        UIEventListener.Get(Na_btn).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(MiniMapTog).onClick = OnClickBut;
        UIEventListener.Get(MiniMapTog).onHover = LeftBtnManager.Instance.ChangeIcon;
    }

    /// <summary>
    /// 初始化摄像机位置
    /// </summary>
    public void InitCameraLocation(GameObject Icon, string UpOrDown)
    {
        if (UpOrDown.Equals("井上"))
        {
            // Surface mode starts zoomed in at 30 and remembers the icon and its Plane child so
            // that zooming can rescale it.
            MiniMapCamera.orthographicSize = 30f;
            f_size = 30f;
            people = Icon;
            people_icon = Icon.transform.FindChild("Plane").gameObject;
            v_icon = people_icon.transform.localScale;
            IsUpOrDown = true;
        }
        else
        {
            MiniMapCamera.orthographicSize = 120f;
            f_size = 120f;
            // Underground mode uses a fixed top-down angle, which FollowPeople keeps whenever the
            // tracked person has no Plane child.
            MiniMapCamera.transform.eulerAngles = new Vector3(90, 180, 0);
            IsUpOrDown = false;
        }
    }

    /// <summary>
    /// 跟随人物转动
    /// </summary>
    void FollowPeople()
    {
        if (PathManager.Instance.people != null)
        {
            // With a Plane child, the camera sits 10 units above the person and turns with the yaw
            // of the remembered icon, so the map rotates with the player.
            if (PathManager.Instance.people.transform.FindChild("Plane") != null)
            {
                MiniMapCamera.transform.position = PathManager.Instance.people.transform.position + Vector3.up * 10;
                MiniMapCamera.transform.rotation = Quaternion.Euler(90, people.transform.localEulerAngles.y, 0);
            }
            else
            {
                // Without a Plane child, the camera hovers 350 units up and keeps the rotation set
                // by InitCameraLocation.
                MiniMapCamera.transform.position = PathManager.Instance.people.transform.position + Vector3.up * 350;
            }
        }
    }

    private void OnClickBut(GameObject btn)
    {
        // NGUI reports -1 for the left mouse button, so only left clicks act.
        if (UICamera.currentTouchID != -1)
            return;
        switch (btn.name)
        {
            case "Na_btn":
                if (IsUpOrDown)
                {
                    // A larger orthographic size shows more ground, so Na_btn zooms out. Example:
                    // from 30, ten clicks reach 60 and add 0.5 to each icon scale axis; at 60,
                    // further clicks do nothing.
                    if (f_size < 60)
                    {
                        f_size += 3;
                        v_icon += Vector3.one * 0.05f;
                        AddOrthographicSize(f_size, v_icon);
                    }
                }
                else
                {
                    // Underground starts at 120 and steps by 4, so it can zoom out only three
                    // times (124, 128, 132).
                    if (f_size < 132)
                    {
                        f_size += 4;
                        AddOrthographicSize(f_size, Vector3.one);
                    }
                }
                break;
            case "Am_btn":
                if (IsUpOrDown)
                {
                    if (f_size > 30)
                    {
                        f_size -= 3;
                        v_icon -= Vector3.one * 0.05f;
                        AddOrthographicSize(f_size, v_icon);
                    }
                }
                else
                {
                    // Zooming in underground goes down to 60, which takes fifteen clicks of 4 from
                    // 120.
                    if ( f_size > 60)
                    {
                        f_size -= 4;
                        AddOrthographicSize(f_size, Vector3.one);
                    }
                }
                break;
            case "MiniMapTog":
                // The sprite name is the only fold state. "左折叠" slides the map 230 units right and
                // the toggle 214 units right, then flips the name so the next click reverses both
                // moves.
                if (MiniMapTog.GetComponent<UISprite>().spriteName.Equals("左折叠"))
                {
                    doTweenClass.tweenPos(MiniMap, MiniMap.transform.localPosition, (MiniMap.transform.localPosition + Vector3.right * 230), 0.3f, null, true);
                    doTweenClass.tweenPos(MiniMapTog, MiniMapTog.transform.localPosition, (MiniMapTog.transform.localPosition + Vector3.right * 214), 0.3f, null, true);
                    MiniMapTog.GetComponent<UISprite>().spriteName = "右折叠";
                }
                else
                {
                    doTweenClass.tweenPos(MiniMap, MiniMap.transform.localPosition, (MiniMap.transform.localPosition + Vector3.left * 230), 0.3f, null, true);
                    doTweenClass.tweenPos(MiniMapTog, MiniMapTog.transform.localPosition, (MiniMapTog.transform.localPosition + Vector3.left * 214), 0.3f, null, true);
                    MiniMapTog.GetComponent<UISprite>().spriteName = "左折叠";
                }
                     
                break;
        }

    }

    private void AddOrthographicSize(float size, Vector3 iconScale)
    {
        // Tweens the camera size over 0.5 s through getter and setter lambdas. The icon is
        // rescaled only when people_icon was set in surface mode.
        DG.Tweening.DOTween.To(() => MiniMapCamera.orthographicSize,
                (x) => MiniMapCamera.orthographicSize = x,
                size, 0.5f);
        if (people_icon != null)
        {
            doTweenClass.tweenLocal(people_icon, people_icon.transform.localScale, iconScale, 0.5f, null, true);
        }
    }

}
