/*
 * Shows one camera record in a small panel and can offer a video button. Awake caches the close
 * button and four child objects under "Scroll View2", and the close button scales away this
 * object's parent through ShowPanelManager.Close. ShowItAll parses the id from the second
 * '|'-separated part of the name and writes AutoId, Address and Manufactor of the matching
 * CameraInfo entry into labels. It shows wz3d only when Switch is true, and clicking wz3d sends
 * the kept id text to the hosting page through Application.ExternalCall.
 */
using UnityEngine;


public class nMouseDown2:MonoBehaviour{
     private Transform itemParent;
     //----单独开启元素显示----//
     private GameObject xh, wz3d, wz, sccj;
     private GameObject CloseBtn;
     private GameObject AllLevel;
     /// <summary>
     /// Holds the unparsed id text from the last ShowItAll, so OnClickLabel can send it later
     /// without parsing again.
     /// </summary>
     private string str;
     private int autoId;
     private void OnHover(GameObject go, bool Switch)
     {
         Singleton.Instance.InMouse(Switch);
     }
     private void closeItSelf(GameObject go)
     {
         if (UICamera.currentTouchID == -1)
         {
             Singleton.Instance.ShowPanel_UI.GetComponent<ShowPanelManager>().Close(AllLevel);
         }
     }
     private void Awake()
     {
         // AllLevel is the direct parent, so this panel must be placed under the object that Close
         // should scale away.
         AllLevel = transform.parent.gameObject;
         itemParent = transform.FindChild("Scroll View2");
         CloseBtn = transform.FindChild("Close").gameObject;
         UIEventListener.Get(CloseBtn).onClick = closeItSelf;
         UIEventListener.Get(CloseBtn).onHover = OnHover;
         Init();
     }
     private void Init()
     {
         xh = itemParent.FindChild("xh").gameObject;
         wz3d = itemParent.FindChild("wz3d").gameObject;
         wz = itemParent.FindChild("wz").gameObject;
         sccj = itemParent.FindChild("sccj").gameObject;

     }
     public void ShowItAll(string objectName, bool Switch)
     {
         str = objectName.Split('|')[1];
         // As with the device panel, "x|7" gives "7" and then 7; a missing '|' or a non-numeric
         // part throws before any label changes.
         autoId = int.Parse(str);
         if (Singleton.Instance.allInfo != null)
         {
             foreach (DatasInfo Info in Singleton.Instance.allInfo)
             {
                 if (Info.type == MyPreType.CameraInfo && Info.AutoId == autoId)
                 {
                     if (xh.GetComponent<BoxCollider>() != null)
                     {
                         xh.GetComponent<BoxCollider>().enabled = false;
                     }
                     // xh shows the record's AutoId, which equals the parsed id; for "x|7" it
                     // displays the JieDuan result for "7".
                     xh.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.AutoId.ToString(), xh.GetComponent<UILabel>());

                     if (wz.GetComponent<BoxCollider>() != null)
                     {
                         wz.GetComponent<BoxCollider>().enabled = false;
                     }
                     wz.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.Address, wz.GetComponent<UILabel>());

                     if (sccj.GetComponent<BoxCollider>() != null)
                     {
                         sccj.GetComponent<BoxCollider>().enabled = false;
                     }
                     sccj.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.Manufactor, sccj.GetComponent<UILabel>());

                     //判断视频显示按钮是否显示
                     
                     if (Switch)
                     {
                         // On each call with Switch true, wz3d is activated and its sprite and
                         // handlers are set again; assigning with = keeps a single handler instead
                         // of stacking them.
                         wz3d.SetActive(true);
                         wz3d.GetComponent<UISprite>().spriteName = "视频";
                         UIEventListener.Get(wz3d).onClick = OnClickLabel;
                         UIEventListener.Get(wz3d).onHover = OnHoverBtn;
                     }
                     else
                     {
                         // Switch is false in this branch, so this hides the video button.
                         wz3d.SetActive(Switch);
                     }
                     

                 }
             }
         }
         

     }

     private void OnClickLabel(GameObject go)
     {
         // ExternalCall invokes the page's JavaScript function OpenWindow; for str "7" the second
         // argument is the CameraInfo value followed by "|7|".
         Application.ExternalCall("OpenWindow", MyPreType.CameraInfo, MyPreType.CameraInfo + "|" + str + "|");  
     }

     private void OnHoverBtn(GameObject go, bool Switch)
     {
         if (Switch)
         {
             ShowPanelManager.Instance.iconNameClass.MouseEnter(go);
         }
         else
         {
             ShowPanelManager.Instance.iconNameClass.MouseExit(go);
         }
     }
}
