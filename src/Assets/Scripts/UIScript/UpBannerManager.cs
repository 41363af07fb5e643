/*
 * Builds the top banner's type buttons from the type names in AllSpecial02.SorReceive and lets
 * each button show or hide the models of its type. TopPanel first destroys the earlier buttons and
 * the shared Togs, so it can be called again whenever the list changes. It then spaces the new
 * buttons 60 units apart around the centre and passes the count to PointTogsManager. Each button
 * name carries its type before a '|', the same form the children of PathManager.Parents use, and
 * this is how a click finds its models.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 上方横幅：企业名称和各类型的显示按钮
/// </summary>
public class UpBannerManager : MonoBehaviour
{
    private static UpBannerManager instance;
    public static UpBannerManager Instance
    {
        get
        {
            return instance;
        }
    }

    //上方类型按钮
    public List<GameObject> upBtn = new List<GameObject>();
    //企业名称
    public UILabel facName;

    private GameObject UpBanner_BG;
    private Transform UpBtnGroud;
    private DoTweenClass doTweenClass;

    //类型对应的图标名和按钮名
    private static Dictionary<string, string> typeNames = new Dictionary<string, string>
    {
        { "RiskPointInfo", "风险点" },
        { "HiddenDangerInfo", "隐患点" },
        { "MajorHazardsInfo", "危险源" },
        { "MonitoringPointInfo", "监测点" },
        { "DangerOperAddressInfo", "危险作业" },
        { "CameraInfo", "摄像头" },
        { "DeviceInfo", "设备点" }
    };

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        doTweenClass = new DoTweenClass();
        UpBanner_BG = transform.FindChild("UpBanner_BG").gameObject;
        facName = UpBanner_BG.transform.FindChild("facName").GetComponent<UILabel>();
        UpBtnGroud = UpBanner_BG.transform.FindChild("UpBtnGroud");
    }

    /// <summary>
    /// 根据前端要显示的类型（AllSpecial02.SorReceive）创建上方按钮和巡检筛选按钮
    /// </summary>
    public void TopPanel()
    {
        for (int i = 0; i < upBtn.Count; i++)
        {
            Destroy(upBtn[i]);
        }
        upBtn.Clear();
        for (int i = 0; i < Singleton.Instance.Togs.Count; i++)
        {
            Destroy(Singleton.Instance.Togs[i]);
        }
        Singleton.Instance.Togs.Clear();

        int num = AllSpecial02.SorReceive.Count;
        for (int i = 0; i < num; i++)
        {
            string type = AllSpecial02.SorReceive[i];
            GameObject btn = Instantiate(Resources.Load("Prefabs/TopButten"), Vector3.one, Quaternion.identity) as GameObject;
            btn.transform.SetParent(UpBtnGroud);
            btn.transform.localScale = Vector3.one;
            // Centring example: with num = 3 the offsets are -60, 0 and 60; with num = 4 they are
            // -90, -30, 30 and 90.
            btn.transform.localPosition = Vector3.right * 60 * (i - (num - 1) / 2f);
            btn.name = type + "|UpBtn";
            btn.AddComponent<BoxCollider>().isTrigger = true;
            // The collider is sized from the sprite's width and height so that clicks hit the
            // whole face of the button.
            btn.GetComponent<BoxCollider>().size = new Vector3(btn.GetComponent<UISprite>().width, btn.GetComponent<UISprite>().height, 0);
            // Every type in SorReceive must be a key of typeNames, or this lookup throws. The same
            // Chinese name serves as the sprite name and as the caption.
            btn.GetComponent<UIButton>().normalSprite = typeNames[type];
            btn.transform.Find("Checkmark").GetComponent<UISprite>().spriteName = typeNames[type];
            btn.transform.Find("Checkmark").GetComponent<UISprite>().color = Color.yellow;
            btn.transform.Find("BtnName").GetComponent<UILabel>().text = typeNames[type];
            btn.GetComponent<UIToggle>().value = true;
            UIEventListener.Get(btn).onClick = OnClickBtn;
            UIEventListener.Get(btn).onHover = OnHover;
            upBtn.Add(btn);
        }
        if (num > 0)
        {
            Singleton.Instance.PointTogs.GetComponent<PointTogsManager>().Init(num);
        }
    }

    /// <summary>
    /// 按钮的开关决定该类型的模型是否显示
    /// </summary>
    void OnClickBtn(GameObject btn)
    {
        if (UICamera.currentTouchID == -1)
        {
            string type = btn.name.Split('|')[0];
            for (int i = 0; i < PathManager.Instance.Parents.childCount; i++)
            {
                // Names are compared on the part before the first '|' using Equals, so the match
                // is exact and case-sensitive.
                if (PathManager.Instance.Parents.GetChild(i).name.Split('|')[0].Equals(type))
                {
                    PathManager.Instance.Parents.GetChild(i).gameObject.SetActive(btn.GetComponent<UIToggle>().value);
                }
            }
        }
    }

    void OnHover(GameObject go, bool isOver)
    {
        Singleton.Instance.InMouse(isOver);
    }

    /// <summary>
    /// 横幅滑入滑出
    /// </summary>
    public void SwitchUpBtnPanel(bool Switch)
    {
        if (Switch)
        {
            doTweenClass.tweenPos(UpBanner_BG, UpBanner_BG.transform.localPosition, Vector3.zero, 0.3f, null, Switch);
        }
        else
        {
            // Closing slides the banner up by its sprite height plus 20 units, and only closing
            // passes SwitchObject for completion. Opening returns it to local zero.
            doTweenClass.tweenPos(UpBanner_BG, UpBanner_BG.transform.localPosition, Vector3.up * (UpBanner_BG.GetComponent<UISprite>().height + 20), 0.3f, doTweenClass.SwitchObject, Switch);
        }
    }
}
