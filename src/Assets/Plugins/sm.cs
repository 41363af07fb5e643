/*
 * Wires this panel's Close button through NGUI. A left-button click hands the parent object to
 * ShowPanelManager.Close, and the hover state goes to Singleton.Instance.InMouse.
 */
using UnityEngine;

public class sm : MonoBehaviour
{

    private GameObject itemParent;
    public GameObject closeBtn;
    public GameObject BigBG;


    void Start()
    {
        Init();
    }
    private void Init()
    {
        itemParent = transform.FindChild("ScrollView").gameObject;
        // Because Init runs in Start, these lookups overwrite whatever closeBtn and BigBG held
        // from the Inspector.
        closeBtn = transform.FindChild("Close").gameObject;
        BigBG = transform.parent.gameObject;
        UIEventListener.Get(closeBtn).onClick = this.onClickBtn;
        UIEventListener.Get(closeBtn).onHover = this.OnHover;
    }

    //鼠标进入退出关闭按钮
    private void OnHover(GameObject go, bool Switch)
    {
        Singleton.Instance.InMouse(Switch);
    }

    void onClickBtn(GameObject go)
    {
        if (UICamera.currentTouchID == -1)
        {
            Singleton.Instance.ShowPanel_UI.GetComponent<ShowPanelManager>().Close(BigBG);
        }
    }
}
