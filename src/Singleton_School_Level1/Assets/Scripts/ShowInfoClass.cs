/*
 * Opens one detail panel chosen by the text before the first '|' in the name and passes the full
 * name to that panel's component. It then records the matching right-side button and passes it to
 * the Singleton button calls. An unrecognised type opens no panel, and btn keeps whatever value
 * the field last held.
 */
using UnityEngine;
using DG.Tweening;

public class ShowInfoClass
{
    private ShowPanelManager showPanelManage;
    private Transform showBackGround;
    private GameObject btn;
    public void ShowInfo(string _name,bool Switch)
    {
        GameObject obj = null;
        showPanelManage = GameObject.Find("UIParentPanel").transform.FindChild("ShowPanel_UI").GetComponent<ShowPanelManager>();
        showBackGround = Singleton.Instance.showBackGround.transform;
        // Split takes element 0, so "DeviceInfo|x" gives "DeviceInfo", and a name without '|' is
        // used whole.
        string type = _name.Split('|')[0];
        //强制打开详情Panel
        if (type.Equals("CameraInfo"))
        {
            showPanelManage.Show("pp2");
            obj = showBackGround.transform.FindChild("pp2").gameObject;
            // Switch is forwarded only to the camera panel and the monitoring-point panel; the
            // others ignore it.
            obj.GetComponent<nMouseDown2>().ShowItAll(_name, Switch);
            btn = RightBtnManager.Instance.btnF;
        }
        else if (type.Equals("HiddenDangerInfo"))
        {
            showPanelManage.Show("pp3");
            obj = showBackGround.transform.FindChild("pp3").gameObject;
            obj.GetComponent<nMouseDown3>().ShowItAll(_name);
            btn = RightBtnManager.Instance.btnB;
        }
        else if (type.Equals("MajorHazardsInfo"))
        {
            showPanelManage.Show("pp4");
            obj = showBackGround.transform.FindChild("pp4").gameObject;
            obj.GetComponent<nMouseDown4>().ShowItAll(_name);
            btn = RightBtnManager.Instance.btnC;
        }
        else if (type.Equals("MonitoringPointInfo"))
        {
            showPanelManage.Show("pp5");
            obj = showBackGround.transform.FindChild("pp5").gameObject;
            obj.GetComponent<nMouseDown5>().ShowItAll(_name,Switch);
            btn = RightBtnManager.Instance.btnD;
        }
        else if (type.Equals("DangerOperAddressInfo"))
        {
            showPanelManage.Show("pp6");
            obj = showBackGround.transform.FindChild("pp6").gameObject;
            obj.GetComponent<nMouseDown6>().ShowItAll(_name);
            btn = RightBtnManager.Instance.btnE;
        }
        else if (type.Equals("RiskPointInfo"))
        {
            showPanelManage.Show("pp7");
            obj = showBackGround.transform.FindChild("pp7").gameObject;
            obj.GetComponent<nMouseDown7>().ShowItAll(_name);
            btn = RightBtnManager.Instance.btnA;
        }else if (type.Equals("DeviceInfo"))
        {
            showPanelManage.Show("pp1");
            obj = showBackGround.transform.FindChild("pp1").gameObject;
            obj.GetComponent<nMouseDown1>().ShowItAll(_name);
            btn = RightBtnManager.Instance.btnT;
        }
        // TempBtn, ResetBtn and CloseBtn all receive the same button chosen above, in this order.
        RightBtnManager.Instance.TempBtn = btn;
        Singleton.Instance.ResetBtn(btn);
        Singleton.Instance.CloseBtn(btn);
    }
}
