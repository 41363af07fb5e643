/*
 * Shows, in a two-column grid, every texture in Singleton.Instance.monitoringTextureList whose
 * name ends with a given string, or a single fallback picture when none match. InitAllData records
 * the panel to return to and fills the child "ScrollView|Level". The close button calls
 * Singleton's Destruction on that scroll view, re-shows the recorded panel and hides this one. It
 * therefore depends on InitAllData having run first.
 */
using UnityEngine;

public class Panel4LevelUic : MonoBehaviour
{
    CreateObject createObject;

    GameObject CloseP4L;
    GameObject ScrollViewLevel;
    GameObject parnetPanel;

    void Awake()
    {
        // createObject, the close button and the scroll view are all resolved in Awake, so "UI
        // Root", "Close" and "ScrollView|Level" must exist by then.
        createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
        CloseP4L = transform.FindChild("Close").gameObject;
        ScrollViewLevel = transform.FindChild("ScrollView|Level").gameObject;
        UIEventListener.Get(CloseP4L).onClick = new UIEventListener.VoidDelegate(onClickBtn);
        UIEventListener.Get(CloseP4L).onHover = new UIEventListener.BoolDelegate(OnHover);
    }
    void onClickBtn(GameObject go)
    {
        // Only the left mouse button (NGUI touch ID -1) closes this panel.
        if (UICamera.currentTouchID == -1)
        {
            // The order matters: Destruction is called on the scroll view's transform before the
            // caller's panel is re-shown and this one hidden. parnetPanel must already be set by
            // InitAllData.
            Singleton.Instance.Destruction(ScrollViewLevel.transform);
            parnetPanel.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    void OnHover(GameObject go, bool isOver)
    {
        Singleton.Instance.InMouse(isOver);
    }
    public void InitAllData(GameObject parnet,string name)
    {
        // The caller passes its own panel here so the close button can bring it back.
        parnetPanel = parnet;
        int line = 0;
        int iCount = 0;
        // A null or empty list, or a list with no name ending in the given string, ends in
        // NoPicture, so the grid always shows at least one frame.
        if (Singleton.Instance.monitoringTextureList != null && Singleton.Instance.monitoringTextureList.Count != 0)
        {
            for (int i = 0; i < Singleton.Instance.monitoringTextureList.Count; i++)
            {
                // Matching is by suffix: for a name argument of "_3", "cam_3" matches and "cam_3b"
                // does not.
                if (Singleton.Instance.monitoringTextureList[i].name.EndsWith(name))
                {
                    ExistPicture(ref iCount, ref line,i);
                }
            }
            if (iCount == 0)
            {
                NoPicture(iCount,line);
            }
        }
        else
        {
            NoPicture(iCount, line);
        }
    }
   
    void ExistPicture(ref int iCount, ref int line,int i)
    {
        GameObject lineSprit = createObject.CreateSprite("Prefabs/Details", ScrollViewLevel.transform, "框", Vector3.one, Vector3.zero, 290, 170, UIBasicSprite.Type.Sliced, false);
        lineSprit.name = "Texture|" + iCount;
        // Even counts go to the left column (x=-150) and odd counts to the right (x=150), and the
        // row advances after each right-hand cell. Images 0 and 1 sit at y=90, images 2 and 3 at
        // y=-90.
        if (iCount % 2 == 0)
        {
            lineSprit.transform.localPosition = new Vector3(-150, 90 - line * 180, 0);
        }
        else
        {
            lineSprit.transform.localPosition = new Vector3(150, 90 - line * 180, 0);
            line++;
        }
        GameObject emptyChild = new GameObject();
        emptyChild.transform.SetParent(lineSprit.transform);
        emptyChild.transform.localScale = Vector3.one;
        emptyChild.transform.localPosition = Vector3.zero;
        // A 280x160 UITexture is added to the 290x170 frame sprite object, and the matched texture
        // is drawn in it.
        lineSprit.AddComponent<UITexture>().width = 280;
        lineSprit.GetComponent<UITexture>().height = 160;
        lineSprit.GetComponent<UITexture>().mainTexture = Singleton.Instance.monitoringTextureList[i];
        iCount++;
       
    }
    void NoPicture(int iCount,int line)
    {
        // Called only while iCount and line are still 0, so the fallback frame lands in the left
        // column of the first row at (-150, 90). The texture loaded from "Textures/暂无图片" is shown
        // there.
        GameObject lineSprit = createObject.CreateSprite("Prefabs/Details", ScrollViewLevel.transform, "框", Vector3.one, new Vector3(-150, 90 - line * 180, 0), 290, 170, UIBasicSprite.Type.Sliced, false);
        lineSprit.name = "Texture|" + iCount;
        GameObject emptyChild = new GameObject();
        emptyChild.transform.SetParent(lineSprit.transform);
        emptyChild.transform.localScale = Vector3.one;
        emptyChild.transform.localPosition = Vector3.zero;
        lineSprit.AddComponent<UITexture>().width = 280;
        lineSprit.GetComponent<UITexture>().height = 160;
        lineSprit.GetComponent<UITexture>().mainTexture = Resources.Load("Textures/暂无图片", typeof(Texture2D)) as Texture2D;
        iCount++;
    }
}
