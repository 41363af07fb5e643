/*
 * Runs the route information panel. Start caches its labels, scroll view and popup toggle from
 * named children. InitInfo fills the labels from the Singleton route list, looked up by route id.
 * Callers push total length, patrolled length and speed through the setters, and each value is
 * shortened to one decimal place by DisposalData. The popup toggle slides the panel in or out, and
 * InitState blanks everything and resets the scroll area.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pathing : MonoBehaviour {

    private DoTweenClass doTweenClass;
    private GameObject PopupBtn;
    public UILabel PatchingName;
    public UILabel PathingPerson;
    public GameObject ScrollView;
    public UILabel Patchingdescribe;
    //路线类型
    public UILabel routeType;
    //路线长度
    public UILabel routeLengthData;
    //巡检长度
    public UILabel visitatorialLengthData;
    //巡检速度
    public UILabel VisitatorialSpeedData;
    void Start()
    {
        // Every lookup below throws if the named child or component is missing, since results are
        // dereferenced directly.
        doTweenClass = new DoTweenClass();
        routeLengthData = transform.FindChild("RouteLengthData").GetComponent<UILabel>();
        visitatorialLengthData = transform.FindChild("VisitatorialLengthData").GetComponent<UILabel>();
        VisitatorialSpeedData = transform.FindChild("VisitatorialSpeedData").GetComponent<UILabel>();
        PatchingName = transform.FindChild("PatchingName").GetComponent<UILabel>();
        PathingPerson = transform.FindChild("PathingPerson").GetComponent<UILabel>();
        ScrollView = transform.FindChild("ScrollView").gameObject;
        Patchingdescribe = ScrollView.transform.FindChild("Pointdescribe").GetComponent<UILabel>();
        routeType = transform.FindChild("RouteType").GetComponent<UILabel>();
        PopupBtn = transform.FindChild("popup").gameObject;
        // The toggle starts true, which OnClick treats as the shown state.
        PopupBtn.GetComponent<UIToggle>().value = true;
        UIEventListener.Get(PopupBtn).onClick = OnClick;
        UIEventListener.Get(PopupBtn).onHover = LeftBtnManager.Instance.ChangeIcon;
    }
    public void InitInfo(string Routeid)
    {
        // A null or empty id leaves every label unchanged.
        if (!string.IsNullOrEmpty(Routeid))
        {
            for (int i = 0; i < Singleton.Instance.routeInfo.Count; i++)
            {
                if (Routeid.Equals(Singleton.Instance.routeInfo[i].RouteId))
                {
                    // Only the first route whose RouteId matches is used, because of the break
                    // below. A name that comes back from JieDuan as "-" is shown blank.
                    PatchingName.text = Singleton.Instance.JieDuan(Singleton.Instance.routeInfo[i].RouteName, PatchingName);
                    if (PatchingName.text.Equals("-"))
                    {
                        PatchingName.text = string.Empty;
                    }
                    if (Singleton.Instance.routeInfo[i].PersonId.Contains("@"))
                    {
                        // Keeps the text after the first '@', so "7@Li" shows "Li". Ids without
                        // '@' leave the previous person text in place.
                        PathingPerson.text = Singleton.Instance.routeInfo[i].PersonId.Split('@')[1];
                    }
                    Patchingdescribe.text = Singleton.Instance.routeInfo[i].RouteDescribe;
                    routeType.text = Singleton.Instance.routeInfo[i].RouteType + "路线";
                    // The description label is shown again after 0.3 seconds, undoing the hide in
                    // InitState.
                    Invoke("Delay", 0.3f);
                    break;
                }
            }
        }
    }
    void Delay()
    {
        Patchingdescribe.gameObject.SetActive(true);
    }
    /// <summary>
    /// 设置路线总长度
    /// </summary>
    public void SetRouteLength(float length)
    {
        routeLengthData.text = "大约  " + DisposalData(length) + "  米";
    }
    /// <summary>
    /// 设置巡检长度
    /// </summary>
    public void SetVisitatorialLength(float length)
    {
        visitatorialLengthData.text = "大约  " + DisposalData(length)+"  米";
    }
    /// <summary>
    /// 设置速度
    /// </summary>
    public void SetSpeed(float speed)
    {
        // The incoming value is in 0.005-unit steps from Detectioner, so 0.3 times 10 gives 3.
        speed = 0.3f * speed;
        VisitatorialSpeedData.text = DisposalData(speed) + "  米/秒";
    }
    void OnClick(GameObject btn)
    {
        if (UICamera.currentTouchID == -1)
        {
            if (btn.GetComponent<UIToggle>().value)
            {
                // Slides over 0.3 s to x = half the sprite width, keeping y. Width is an int, so
                // the halving truncates, and a width of 301 gives 150.
                doTweenClass.tweenPos(gameObject, gameObject.transform.localPosition, 
                    Vector3.up * gameObject.transform.localPosition.y + Vector3.right * (GetComponent<UISprite>().width / 2),
                    0.3f, null, true);
                PopupBtn.GetComponent<UISprite>().spriteName = "折叠左";
               
            }
            else
            {
                // The hidden position is five units further left than the mirror of the shown one,
                // so a width of 300 gives x = -155.
                doTweenClass.tweenPos(gameObject, gameObject.transform.localPosition, 
                    Vector3.up * gameObject.transform.localPosition.y + Vector3.left * (GetComponent<UISprite>().width / 2 + 5),
                    0.3f, 
                    null, 
                    true);
                PopupBtn.GetComponent<UISprite>().spriteName = "折叠右";
            }
        }

    }
    /// <summary>
    /// Cuts the number off after one decimal place without rounding, working on the text. For
    /// example, 12.3456 gives "12.3", 3.05 gives "3.0", and 7 stays "7".
    /// </summary>
    string DisposalData(float length)
    {
        string lengthText = length.ToString();

        if (length.ToString().Contains("."))
        {
            int index = lengthText.IndexOf('.');
            if (lengthText.Length > index+2)
            {
                lengthText = lengthText.Remove(index + 2);
            }
        }
        return lengthText; 
    }
    public void InitState()
    {
        routeLengthData.text = string.Empty;
        visitatorialLengthData.text = string.Empty;
        VisitatorialSpeedData.text = string.Empty;
        PatchingName.text = string.Empty;
        PathingPerson.text = string.Empty;
        Patchingdescribe.text = string.Empty;
        // Resets clipping and position together so the description scroll starts at the top.
        // ResetPosition then realigns the content to the restored 150 by 120 clip window.
        ScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        ScrollView.transform.localPosition = new Vector3(-8f,-55f,0f);
        ScrollView.GetComponent<UIPanel>().clipRange = new Vector4(

            0f,  //X 坐标
            0f,
            150,  //宽度
            120//高度
            );
        ScrollView.GetComponent<UIScrollView>().ResetPosition();
        // Kept hidden until InitInfo's delayed call shows it again.
        Patchingdescribe.gameObject.SetActive(false);
        // Only the arrow sprite is reset; the toggle value and the panel position are left as they
        // are.
        PopupBtn.GetComponent<UISprite>().spriteName = "折叠左";
    }
}
