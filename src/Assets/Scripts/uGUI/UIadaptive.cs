/*
 * Shrinks the main NGUI panels uniformly when the screen is smaller than 1080x630 in either
 * direction. Start caches eight panels under UIParentPanel along with that reference size. Each
 * Update divides the screen size by the reference and applies the smaller ratio to every panel.
 * When neither ratio is below 1 the panels are reset to scale 1, so they never grow past their
 * authored size.
 */
using UnityEngine;

public class UIadaptive : MonoBehaviour
{
    private float maximumWidth;
    private float maximumHeight;
    private float fWzhi;                //横向清晰程度
    private float fHzhi;                //纵向清晰程度
    private float fEndZhi;              //最终清晰度

    GameObject UpBanner_UI;
    GameObject RightBtn_UI;
    GameObject ShowPanel_UI;
    GameObject RightUpBtnPanel;
    GameObject LeftUi;
    GameObject CenterPopup_UI;
    GameObject LeftDown;
    GameObject RightDown;
    void Start()
    {
        fEndZhi = 1;
        maximumWidth = 1080;
        maximumHeight = 630;
        UpBanner_UI = transform.FindChild("UIParentPanel").FindChild("UpBanner_UI").gameObject;
        RightBtn_UI = transform.FindChild("UIParentPanel").FindChild("RightBtn_UI").gameObject;
        RightUpBtnPanel = transform.FindChild("UIParentPanel").FindChild("RightUp_UI").gameObject;
        ShowPanel_UI = transform.FindChild("UIParentPanel").FindChild("ShowPanel_UI").gameObject;
        LeftUi = transform.FindChild("UIParentPanel").FindChild("LeftBtn_UI").gameObject;
        CenterPopup_UI = transform.FindChild("UIParentPanel").FindChild("CenterPopup_UI").gameObject;
        LeftDown = transform.FindChild("UIParentPanel").FindChild("LeftDown").gameObject;
        RightDown = transform.FindChild("UIParentPanel").FindChild("RightDown").gameObject;
    }

    void Update()
    {
        // Screen.width is an int but maximumWidth is a float, so the ratio keeps its fraction. For
        // example, 960x700 gives 0.889 and 1.111, so fEndZhi is 0.889.
        fWzhi = Screen.width/maximumWidth;
        fHzhi = Screen.height/maximumHeight;
        fEndZhi = fWzhi < fHzhi ? fWzhi : fHzhi;
        if (fWzhi < 1 || fHzhi < 1)
        {
            // z stays 1 so only x and y shrink. Using the smaller ratio on both axes keeps each
            // panel's aspect and fits the tighter screen direction.
            RightUpBtnPanel.transform.localScale = new Vector3(fEndZhi, fEndZhi, 1);
            RightBtn_UI.transform.localScale = new Vector3(fEndZhi, fEndZhi, 1);
            ShowPanel_UI.transform.localScale = new Vector3(fEndZhi, fEndZhi, 1);
            UpBanner_UI.transform.localScale = new Vector3(fEndZhi, fEndZhi, 1);
            LeftUi.transform.localScale = new Vector3(fEndZhi, fEndZhi, 1);
            CenterPopup_UI.transform.localScale = new Vector3(fEndZhi, fEndZhi, 1);
            LeftDown.transform.localScale = new Vector3(fEndZhi, fEndZhi, 1);
            RightDown.transform.localScale = new Vector3(fEndZhi, fEndZhi, 1);
        }
        else
        {
            RightBtn_UI.transform.localScale = new Vector3(1, 1, 1);
            ShowPanel_UI.transform.localScale = new Vector3(1, 1, 1); 
            UpBanner_UI.transform.localScale = new Vector3(1, 1, 1);
            RightUpBtnPanel.transform.localScale = new Vector3(1, 1, 1);
            LeftUi.transform.localScale = new Vector3(1, 1, 1);
            CenterPopup_UI.transform.localScale = new Vector3(1, 1, 1);
            LeftDown.transform.localScale = new Vector3(1, 1, 1);
            RightDown.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
