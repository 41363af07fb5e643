/*
 * Builds a scrolling detail list of rectification records inside an NGUI scroll view and tears it
 * down when the close button is clicked. ShowItAll takes an id from the caller, finds every
 * matching record in Singleton.Instance.allRectificatioInfoInfo, and sends each one, by its
 * RectificatioIdType, to one of three builders that spawn label, picture and frame prefabs. The
 * builders share the fPosY field, so each block is placed just below the previous one. ShowItAll
 * must run before the close button is clicked, since closing reactivates the GameObject saved by
 * ShowItAll.
 */
using UnityEngine;
using System.Collections;using System.Collections.Generic;

/// <summary>
/// Panel script: expects a direct child "Scroll View3-1" carrying UIScrollView and UIPanel, and a
/// direct child "Close" button.
/// </summary>
public class MouseDown3_1 : MonoBehaviour {
    
    /// <summary>
    /// Panel that was showing before this one; saved by ShowItAll and switched back on by
    /// closeItSelf.
    /// </summary>
    private GameObject lastLevel;
    private GameObject CloseBtn;
    /// <summary>
    /// Parent of every block the builders spawn.
    /// </summary>
    private Transform ScrollView31;
    /// <summary>
    /// Running y cursor in the scroll view's local space: ShowItAll resets it to 0, and each
    /// builder ends by setting it below the block it just placed.
    /// </summary>
    private float fPosY;
    private string str;
    private int autoId;

    /// <summary>
    /// Finds both children by exact name, so renaming them in the scene breaks this lookup. It then
    /// hooks the close button's NGUI click and hover events to the handlers below.
    /// </summary>
    private void Awake()
    {
        ScrollView31 = transform.FindChild("Scroll View3-1");
        CloseBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(CloseBtn).onClick = closeItSelf;
        UIEventListener.Get(CloseBtn).onHover = OnHover;
    }

    /// <summary>
    /// Forwards the close button's hover state to Singleton.Instance.InMouse. true means the
    /// pointer entered the button and false means it left.
    /// </summary>
    void OnHover(GameObject go, bool Switch)
    {
        Singleton.Instance.InMouse(Switch);
    }

    /// <summary>
    /// Clears the list and returns to the previous panel. The order matters: the content is handed
    /// off and the scroll view reset before this panel is hidden, so the next ShowItAll starts from
    /// the same layout.
    /// </summary>
    void closeItSelf(GameObject go)
    {
        // NGUI reports the left mouse button as touch id -1, so this only reacts to a left click.
        if (UICamera.currentTouchID == -1)
        {
            // Passes the scroll view's transform to Singleton.Destruction before the view is
            // reset.
            Singleton.Instance.Destruction(ScrollView31.transform);
            ScrollView31.GetComponent<UIScrollView>().ResetPosition();
            // Puts the scroll view back to a fixed position and clip offset. Scrolling changes
            // both values together, and resetting only one would leave the clipping out of step
            // with the content.
            ScrollView31.transform.localPosition = new Vector3(-12f, 3f, 0f);
            ScrollView31.GetComponent<UIPanel>().clipOffset = new Vector2(0, -23);
            // lastLevel is only set by ShowItAll, so a click before any ShowItAll call fails here.
            lastLevel.SetActive(true);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Entry point. objectName must contain a '|'; the id is the segment after the first '|'. For
    /// "x|42|y" the id is "42", and with no '|' at all, index 1 does not exist and the call throws.
    /// parent is stored so closeItSelf can return to it.
    /// </summary>
    public void ShowItAll(string objectName, GameObject parent)
    {
        str = objectName.Split('|')[1];
        lastLevel = parent;
        // Resets the cursor so a fresh list starts at the top even if this panel was filled
        // before.
        fPosY = 0;
        // Walks the whole list with no break, so every record with this id adds a block, in list
        // order.
        foreach (var item in Singleton.Instance.allRectificatioInfoInfo)
        {
            if (item.id == str)
            {
                // Chooses the layout from the record's status text. A status matching none of the
                // four literals adds nothing.
                switch (item.RectificatioIdType)
                {
                    case "等待整改":
                        Rectification(item);
                        break;
                    case "等待审核":
                        DengDaiShenHe(item);
                        break;
                    case "审核未通过":
                        ShenHeWeiTongGuo(item);
                        break;
                    // "审核通过" uses the same builder and layout as "审核未通过".
                    case "审核通过":
                        ShenHeWeiTongGuo(item);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Builds the smallest block for a "等待整改" record: a bold title, one "记录时间" row and the picture.
    /// Unlike the other builders, it is placed at a fixed y of 90 and does not read fPosY.
    /// </summary>
    void Rectification(DatasInfo d)
    {
        GameObject lable1 = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        // The title label is the block's root. All later pieces are parented to it, so their
        // positions and sizes are in its 0.35-scaled space.
        lable1.transform.SetParent(ScrollView31);
        // Children keep scale 1 under this 0.35 root, so a child offset of 200 lands 70 units
        // right of the title in the scroll view, and 660 lands 231 units right.
        lable1.transform.localScale = new Vector3(0.35f, 0.35f, 1);
        lable1.transform.localPosition = new Vector3(-185f, 90f, 1f);
        lable1.GetComponent<UILabel>().fontSize = 36;
        lable1.GetComponent<UILabel>().width = 400;
        lable1.GetComponent<UILabel>().height = 72;
        lable1.GetComponent<UILabel>().text = "[b]" + d.RectificatioIdNum + " " + d.RectificatioIdType + "[/b]";
        lable1.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;

        GameObject lable2 = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable2.transform.SetParent(lable1.transform);
        lable2.transform.localScale = new Vector3(1f, 1f, 1);
        // Each builder places captions at x 200 (right-aligned) and values at 500 or 660
        // (left-aligned). The caption and value meet in the middle of each row.
        lable2.transform.localPosition = new Vector3(200f, 0f, 0f);
        lable2.GetComponent<UILabel>().fontSize = 36;
        lable2.GetComponent<UILabel>().width = 280;
        lable2.GetComponent<UILabel>().height = 60;
        lable2.GetComponent<UILabel>().text = "记录时间";
        lable2.GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;

        GameObject lable2_Content = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        // The prefab may carry a collider. Disabling it keeps value labels out of NGUI's raycasts,
        // so they do not catch clicks or hovers meant for elements behind them.
        if (lable2_Content.GetComponent<BoxCollider>() != null)
        {
            lable2_Content.GetComponent<BoxCollider>().enabled = false;
        }
        lable2_Content.transform.SetParent(lable1.transform);
        lable2_Content.transform.localScale = new Vector3(1f, 1f, 1);
        lable2_Content.transform.localPosition = new Vector3(660f, 0f, 0f);
        lable2_Content.GetComponent<UILabel>().fontSize = 36;
        lable2_Content.GetComponent<UILabel>().width = 600;
        lable2_Content.GetComponent<UILabel>().height = 60;
        // Passes the raw CreateDate and the target label to JieDuan, then passes that result to
        // DateTruncation with the "时间" tag. The other date rows use the "日期" tag instead.
        lable2_Content.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(d.CreateDate, lable2_Content.GetComponent<UILabel>()), "时间");
        lable2_Content.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;

        // Picture slot at x 1060, right of the text rows, sized 480 by 320. The UITexture is added
        // here at runtime, not taken from the prefab.
        GameObject t = Instantiate(Resources.Load("HiddenTexture"), Vector3.zero, Quaternion.identity) as GameObject;
        t.transform.SetParent(lable1.transform);
        t.transform.localScale = Vector3.one;
        t.transform.localPosition = new Vector3(1060f, 0f, 0f);
        t.AddComponent<UITexture>().width = 480;
        t.GetComponent<UITexture>().height = 320;

        // Looks for a preloaded texture whose name contains the record's HiddenDangerInfoId.
        if (Singleton.Instance.rectificatioTextureList != null && Singleton.Instance.rectificatioTextureList.Count > 0)
        {
            for (int i = 0; i < Singleton.Instance.rectificatioTextureList.Count; i++)
            {
                // The loop does not stop at a match, so when several texture names contain the id,
                // the last one in the list is shown.
                if (Singleton.Instance.rectificatioTextureList[i].name.Contains(d.HiddenDangerInfoId))
                {
                    t.GetComponent<UITexture>().mainTexture = Singleton.Instance.rectificatioTextureList[i];
                }
            }
        }

        // With no match, or an empty or null list, the slot falls back to the "暂无图片" resource.
        if (t.GetComponent<UITexture>().mainTexture == null)
        {
            t.GetComponent<UITexture>().mainTexture = Resources.Load("暂无图片", typeof(Texture2D)) as Texture2D;
        }
        // With the fixed y of 90, this always leaves the cursor at 45. The next block starts from
        // there.
        fPosY = lable1.transform.localPosition.y - 45;
    }

    /// <summary>
    /// Builds the block for a "等待审核" record: four caption and value rows at local y 112, 37, -37
    /// and -112. The rows are 75 apart, which is 26.25 scroll view units at the root's 0.35 scale.
    /// The block also gets the picture and a "Details" frame.
    /// </summary>
    void DengDaiShenHe(DatasInfo d)
    {
        GameObject lable1 = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable1.transform.SetParent(ScrollView31);
        // Placed 90 below the cursor. After a Rectification block (cursor 45), this root sits at y
        // -45.
        lable1.transform.localPosition = new Vector3(-185f, fPosY - 90, 1f);
        lable1.transform.localScale = new Vector3(0.35f, 0.35f, 1);
        lable1.GetComponent<UILabel>().fontSize = 36;
        lable1.GetComponent<UILabel>().width = 400;
        lable1.GetComponent<UILabel>().height = 72;
        lable1.GetComponent<UILabel>().text = "[b]" + d.RectificatioIdNum + " " + d.RectificatioIdType + "[/b]";
        lable1.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;

        GameObject lable2 = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable2.transform.SetParent(lable1.transform);
        lable2.transform.localScale = new Vector3(1f, 1f, 1);
        // The top row is at 112. It sits just below the frame's centre at 187, so the frame spans
        // the block's upper edge.
        lable2.transform.localPosition = new Vector3(200f, 112f, 0f);
        lable2.GetComponent<UILabel>().fontSize = 36;
        lable2.GetComponent<UILabel>().width = 280;
        lable2.GetComponent<UILabel>().height = 60;
        lable2.GetComponent<UILabel>().text = "填报人";
        lable2.GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;

        GameObject lable2_Content = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable2_Content.transform.SetParent(lable1.transform);
        if (lable2_Content.GetComponent<BoxCollider>() != null)
        {
            lable2_Content.GetComponent<BoxCollider>().enabled = false;
        }
        lable2_Content.transform.localScale = new Vector3(1f, 1f, 1);
        lable2_Content.transform.localPosition = new Vector3(500f, 112f, 0f);
        lable2_Content.GetComponent<UILabel>().fontSize = 36;
        lable2_Content.GetComponent<UILabel>().width = 280;
        lable2_Content.GetComponent<UILabel>().height = 60;
        // The value comes from passing CreateUserId and this label to JieDuan.
        lable2_Content.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(d.CreateUserId, lable2_Content.GetComponent<UILabel>());
        lable2_Content.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;

        GameObject lable3 = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable3.transform.SetParent(lable1.transform);
        lable3.transform.localScale = new Vector3(1f, 1f, 1);
        lable3.transform.localPosition = new Vector3(200f, 37f, 0f);
        lable3.GetComponent<UILabel>().fontSize = 36;
        lable3.GetComponent<UILabel>().width = 280;
        lable3.GetComponent<UILabel>().height = 60;
        lable3.GetComponent<UILabel>().text = "整改人员";
        lable3.GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;

        GameObject lable3_Content = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable3_Content.transform.SetParent(lable1.transform);
        if (lable3_Content.GetComponent<BoxCollider>() != null)
        {
            lable3_Content.GetComponent<BoxCollider>().enabled = false;
        }
        lable3_Content.transform.localScale = new Vector3(1f, 1f, 1);
        lable3_Content.transform.localPosition = new Vector3(500f, 37f, 0f);
        lable3_Content.GetComponent<UILabel>().fontSize = 36;
        lable3_Content.GetComponent<UILabel>().width = 280;
        lable3_Content.GetComponent<UILabel>().height = 60;
        lable3_Content.GetComponent<UILabel>().text = d.RectificatioIdName;
        lable3_Content.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;

        GameObject lable4 = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable4.transform.SetParent(lable1.transform);
        lable4.transform.localScale = new Vector3(1f, 1f, 1);
        lable4.transform.localPosition = new Vector3(200f, -37f, 0f);
        lable4.GetComponent<UILabel>().fontSize = 36;
        lable4.GetComponent<UILabel>().width = 280;
        lable4.GetComponent<UILabel>().height = 60;
        lable4.GetComponent<UILabel>().text = "整改日期";
        lable4.GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;


        GameObject lable4_Content = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable4_Content.transform.SetParent(lable1.transform);
        if (lable4_Content.GetComponent<BoxCollider>() != null)
        {
            lable4_Content.GetComponent<BoxCollider>().enabled = false;
        }
        lable4_Content.transform.localScale = new Vector3(1f, 1f, 1);
        lable4_Content.transform.localPosition = new Vector3(660f, -37f, 0f);
        lable4_Content.GetComponent<UILabel>().fontSize = 36;
        lable4_Content.GetComponent<UILabel>().width = 600;
        lable4_Content.GetComponent<UILabel>().height = 60;
        // The same JieDuan and DateTruncation chain as the time rows, applied to
        // RectificatioIdDate with the "日期" tag.
        lable4_Content.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(d.RectificatioIdDate, lable4_Content.GetComponent<UILabel>()), "日期");
        lable4_Content.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;

        GameObject lable5 = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable5.transform.SetParent(lable1.transform);
        lable5.transform.localScale = new Vector3(1f, 1f, 1);
        lable5.transform.localPosition = new Vector3(200f, -112f, 0f);
        lable5.GetComponent<UILabel>().fontSize = 36;
        lable5.GetComponent<UILabel>().width = 280;
        lable5.GetComponent<UILabel>().height = 60;
        lable5.GetComponent<UILabel>().text = "记录时间";
        lable5.GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;

        GameObject lable5_Content = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable5_Content.transform.SetParent(lable1.transform);
        if (lable5_Content.GetComponent<BoxCollider>() != null)
        {
            lable5_Content.GetComponent<BoxCollider>().enabled = false;
        }
        lable5_Content.transform.localScale = new Vector3(1f, 1f, 1);
        lable5_Content.transform.localPosition = new Vector3(660f, -112f, 0f);
        lable5_Content.GetComponent<UILabel>().fontSize = 36;
        lable5_Content.GetComponent<UILabel>().width = 600;
        lable5_Content.GetComponent<UILabel>().height = 60;
        lable5_Content.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(d.CreateDate, lable5_Content.GetComponent<UILabel>()), "时间");
        lable5_Content.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;

        // The same picture lookup and fallback as in Rectification: the last texture whose name
        // contains HiddenDangerInfoId wins.
        GameObject t = Instantiate(Resources.Load("HiddenTexture"), Vector3.zero, Quaternion.identity) as GameObject;
        t.transform.SetParent(lable1.transform);
        t.transform.localScale = Vector3.one;
        t.transform.localPosition = new Vector3(1060f, 0f, 0f);
        t.AddComponent<UITexture>().width = 480;
        t.GetComponent<UITexture>().height = 320;

        if (Singleton.Instance.rectificatioTextureList != null && Singleton.Instance.rectificatioTextureList.Count > 0)
        {
            for (int i = 0; i < Singleton.Instance.rectificatioTextureList.Count; i++)
            {
                if (Singleton.Instance.rectificatioTextureList[i].name.Contains(d.HiddenDangerInfoId))
                {
                    t.GetComponent<UITexture>().mainTexture = Singleton.Instance.rectificatioTextureList[i];
                }
            }
        }

        if (t.GetComponent<UITexture>().mainTexture == null)
        {
            t.GetComponent<UITexture>().mainTexture = Resources.Load("暂无图片", typeof(Texture2D)) as Texture2D;
        }

        // Spawns the "Details" prefab as a 1530 by 140 sprite centred at x 525, under the title's
        // row. Its UIButton is given the "矩形2" sprite as its normal state, so the prefab must have
        // both UISprite and UIButton.
        GameObject MyDengDai = Instantiate(Resources.Load("Details"), Vector3.zero, Quaternion.identity) as GameObject;
        MyDengDai.transform.SetParent(lable1.transform);
        MyDengDai.transform.localScale = new Vector3(1f, 1f, 1);
        MyDengDai.transform.localPosition = new Vector3(525f, 187f, 0f);
        MyDengDai.GetComponent<UISprite>().width = 1530;
        MyDengDai.GetComponent<UISprite>().height = 140;
        MyDengDai.GetComponent<UIButton>().normalSprite = "矩形2";
        // Moves the cursor 60 below this root. Continuing the example, a root at -45 leaves fPosY
        // at -105.
        fPosY = lable1.transform.localPosition.y - 60;
    }

    /// <summary>
    /// Builds the block for both reviewed statuses: three rows at local y 75, 0 and -75 with the
    /// reviewer, review date and record time. The block also gets the same picture and "Details"
    /// frame as DengDaiShenHe.
    /// </summary>
    void ShenHeWeiTongGuo(DatasInfo d)
    {
        GameObject lable1 = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable1.transform.SetParent(ScrollView31);
        lable1.transform.localScale = new Vector3(0.35f, 0.35f, 1);
        // Placed 75 below the cursor. After the example DengDaiShenHe block (cursor -105), this
        // root sits at -180.
        lable1.transform.localPosition = new Vector3(-185f, fPosY - 75, 1f);
        lable1.GetComponent<UILabel>().fontSize = 36;
        lable1.GetComponent<UILabel>().width = 400;
        lable1.GetComponent<UILabel>().height = 72;
        lable1.GetComponent<UILabel>().text = "[b]" + d.RectificatioIdNum + " " + d.RectificatioIdType + "[/b]";
        lable1.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;

        GameObject lable2 = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable2.transform.SetParent(lable1.transform);
        lable2.transform.localScale = new Vector3(1f, 1f, 1);
        // With three rows this block is shorter than DengDaiShenHe's four, so its rows sit at 75
        // and -75 instead of 112 and -112.
        lable2.transform.localPosition = new Vector3(200f, 75f, 0f);
        lable2.GetComponent<UILabel>().fontSize = 36;
        lable2.GetComponent<UILabel>().width = 280;
        lable2.GetComponent<UILabel>().height = 60;
        lable2.GetComponent<UILabel>().text = "审核人";
        lable2.GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;

        GameObject lable2_Content = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable2_Content.transform.SetParent(lable1.transform);
        lable2_Content.transform.localScale = new Vector3(1f, 1f, 1);
        lable2_Content.transform.localPosition = new Vector3(500f, 75f, 0f);
        lable2_Content.GetComponent<UILabel>().fontSize = 36;
        lable2_Content.GetComponent<UILabel>().width = 280;
        lable2_Content.GetComponent<UILabel>().height = 60;
        // This value label keeps any collider from the prefab; its text comes from passing
        // ExamineUserId and the label to JieDuan.
        lable2_Content.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(d.ExamineUserId, lable2_Content.GetComponent<UILabel>());
        lable2_Content.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;

        GameObject lable3 = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable3.transform.SetParent(lable1.transform);
        lable3.transform.localScale = new Vector3(1f, 1f, 1);
        lable3.transform.localPosition = new Vector3(200f, 0f, 0f);
        lable3.GetComponent<UILabel>().fontSize = 36;
        lable3.GetComponent<UILabel>().width = 280;
        lable3.GetComponent<UILabel>().height = 60;
        lable3.GetComponent<UILabel>().text = "审核日期";
        lable3.GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;

        GameObject lable3_Content = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable3_Content.transform.SetParent(lable1.transform);
        lable3_Content.transform.localScale = new Vector3(1f, 1f, 1);
        lable3_Content.transform.localPosition = new Vector3(660f, 0f, 0f);
        lable3_Content.GetComponent<UILabel>().fontSize = 36;
        lable3_Content.GetComponent<UILabel>().width = 600;
        lable3_Content.GetComponent<UILabel>().height = 60;
        // The review date uses the same JieDuan and DateTruncation chain with the "日期" tag.
        lable3_Content.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(d.ExamineDate, lable3_Content.GetComponent<UILabel>()), "日期");
        lable3_Content.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;

        GameObject lable4 = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable4.transform.SetParent(lable1.transform);
        lable4.transform.localScale = new Vector3(1f, 1f, 1);
        lable4.transform.localPosition = new Vector3(200f, -75f, 0f);
        lable4.GetComponent<UILabel>().fontSize = 36;
        lable4.GetComponent<UILabel>().width = 280;
        lable4.GetComponent<UILabel>().height = 60;
        lable4.GetComponent<UILabel>().text = "记录时间";
        lable4.GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;

        GameObject lable4_Content = Instantiate(Resources.Load("MyLabel"), Vector3.zero, Quaternion.identity) as GameObject;
        lable4_Content.transform.SetParent(lable1.transform);
        lable4_Content.transform.localScale = new Vector3(1f, 1f, 1);
        lable4_Content.transform.localPosition = new Vector3(660f, -75f, 0f);
        lable4_Content.GetComponent<UILabel>().fontSize = 36;
        lable4_Content.GetComponent<UILabel>().width = 600;
        lable4_Content.GetComponent<UILabel>().height = 60;
        lable4_Content.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(d.CreateDate, lable4_Content.GetComponent<UILabel>()), "时间");
        lable4_Content.GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;

        // Picture slot and texture lookup are identical to the other two builders.
        GameObject t = Instantiate(Resources.Load("HiddenTexture"), Vector3.zero, Quaternion.identity) as GameObject;
        t.transform.SetParent(lable1.transform);
        t.transform.localScale = Vector3.one;
        t.transform.localPosition = new Vector3(1060f, 0f, 0f);
        t.AddComponent<UITexture>().width = 480;
        t.GetComponent<UITexture>().height = 320;

        if (Singleton.Instance.rectificatioTextureList != null && Singleton.Instance.rectificatioTextureList.Count > 0)
        {
            for (int i = 0; i < Singleton.Instance.rectificatioTextureList.Count; i++)
            {
                if (Singleton.Instance.rectificatioTextureList[i].name.Contains(d.HiddenDangerInfoId))
                {
                    t.GetComponent<UITexture>().mainTexture = Singleton.Instance.rectificatioTextureList[i];
                }
            }
        }

        if (t.GetComponent<UITexture>().mainTexture == null)
        {
            t.GetComponent<UITexture>().mainTexture = Resources.Load("暂无图片", typeof(Texture2D)) as Texture2D;
        }

        // The frame uses the same position and size as in DengDaiShenHe, so it lines up with a
        // 0.35-scaled root in the same way.
        GameObject MyDengDai = Instantiate(Resources.Load("Details"), Vector3.zero, Quaternion.identity) as GameObject;
        MyDengDai.transform.SetParent(lable1.transform);
        MyDengDai.transform.localScale = new Vector3(1f, 1f, 1);
        MyDengDai.transform.localPosition = new Vector3(525f, 187f, 0f);
        MyDengDai.GetComponent<UISprite>().width = 1530;
        MyDengDai.GetComponent<UISprite>().height = 140;
        MyDengDai.GetComponent<UIButton>().normalSprite = "矩形2";
        // Moves the cursor 45 below this root; in the example, -180 becomes -225 for any following
        // block.
        fPosY = lable1.transform.localPosition.y - 45;
    }

    /// <summary>
    /// Shows go when label has text and hides it when label is null or empty. go must not be null.
    /// </summary>
    public void ShowIt(string label, GameObject go)
    {
        // A label of only spaces counts as text here and leaves go active.
        if (string.IsNullOrEmpty(label))
        {
            go.SetActive(false);
        }
        else
        {
            go.SetActive(true);
        }
    }
}
