/*
 * Scene-wide singleton that holds the front-end data lists, route and inspection state, scene
 * references, and helpers shared by the panels. Awake finds its references by object name, so
 * those objects must exist and be active at load, and other objects should use Instance only after
 * Awake. CloseBtn and ResetBtn share the list of disabled buttons, and Flash and FlashOff share a
 * per-highlighter counter. InitObserver_Panel saves what RestoreObserver_Panel and ReplaceOldModle
 * later put back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using HighlightingSystem;

/// <summary>
/// 全局单例：保存前端数据、路线与巡视状态、场景引用，并提供各界面共用的工具方法
/// （放在场景中，Awake里完成初始化，其他对象在Start中使用）
/// </summary>
public class Singleton : MonoBehaviour
{
    private static Singleton instance;
    public static Singleton Instance
    {
        get
        {
            return instance;
        }
    }

    #region 数据
    //所有点位数据（整改、路线除外）
    public List<DatasInfo> allInfo = new List<DatasInfo>();
    //整改数据
    public List<DatasInfo> allRectificatioInfoInfo = new List<DatasInfo>();
    //路线数据
    public List<DatasInfo> routeInfo = new List<DatasInfo>();
    //企业人员
    public List<DatasInfo> Enterprisetaff = new List<DatasInfo>();
    public ArrayList allLonglist = new ArrayList();
    //页面模式 01-04
    public string Model = string.Empty;
    //获取域名（图片地址的前缀）
    public string GetUrl;
    public string factoryName;
    #endregion

    #region 路线与巡视
    //当前路线的路线点
    public List<GameObject> CurrentLineNode = new List<GameObject>();
    //每段路线上的箭头，key为段的序号
    public Dictionary<int, List<GameObject>> TextureNode = new Dictionary<int, List<GameObject>>();
    //箭头编号
    public int iPlaneCount;
    //巡视勾选列表的按钮
    public List<GameObject> Togs = new List<GameObject>();
    //模型是否响应鼠标
    public bool clickModelSwitch = true;
    #endregion

    #region 场景引用
    public GameObject ShowPanel_UI;
    public GameObject showBackGround;
    public GameObject PointTogs;
    public GameObject PointTogs_BG;
    public DoTweenClass doTween;
    //巡视时靠近模型所换的全息材质
    public Material holographic_material;
    //鼠标图标：悬停 / 常态
    public Texture2D MouseTexture;
    public Texture2D MouseTexture1;
    //下载的图片
    public List<Texture2D> majorTextureList = new List<Texture2D>();
    public List<Texture2D> monitoringTextureList = new List<Texture2D>();
    public List<Texture2D> deviceTextureList = new List<Texture2D>();
    public List<Texture2D> rectificatioTextureList = new List<Texture2D>();
    #endregion

    //背板的初始位置
    private Vector3 showBackGroundPos;
    //被CloseBtn禁用的按钮
    private List<GameObject> closeBtns = new List<GameObject>();
    //巡视前模型的原材质
    private Dictionary<Renderer, Material> oldMaterials = new Dictionary<Renderer, Material>();
    //每个高亮组件最后一次闪烁的编号
    private Dictionary<Highlighter, int> flashCount = new Dictionary<Highlighter, int>();

    void Awake()
    {
        // Only the first instance becomes Instance; a later one still runs the rest of Awake on
        // its own fields.
        if (instance == null) { instance = this; }
        ShowPanel_UI = GameObject.Find("ShowPanel_UI");
        showBackGround = ShowPanel_UI.transform.Find("ShowBackGround").gameObject;
        // Saved so RestoreObserver_Panel can undo the move to 250 units up made by
        // InitObserver_Panel.
        showBackGroundPos = showBackGround.transform.localPosition;
        PointTogs = GameObject.Find("PointTogs");
        PointTogs_BG = PointTogs.transform.Find("PointTogs_BG").gameObject;
        doTween = new DoTweenClass();
        holographic_material = new Material(Shader.Find("Transparent/Diffuse"));
        holographic_material.color = new Color(0f, 0.8f, 1f, 0.4f);
        MouseTexture = Resources.Load<Texture2D>("Textures/MouseTexture");
        MouseTexture1 = Resources.Load<Texture2D>("Textures/MouseTexture1");
    }

    /// <summary>
    /// 截断：按标签宽度截取文字，超出部分用“…”代替；空值返回“-”
    /// 估算宽度：中文等全角字符占fontSize，ASCII占一半
    /// </summary>
    public string JieDuan(string text, UILabel label)
    {
        if (string.IsNullOrEmpty(text) || text.Equals("null"))
        {
            return "-";
        }
        // The size is at least 1, so the division never divides by zero. Lines uses integer
        // division: a label 50 high with font 20 counts 2 lines, and a label shorter than the font
        // still counts 1.
        int size = Mathf.Max(1, label.fontSize);
        int lines = Mathf.Max(1, label.height / size);
        float maxWidth = label.width * lines;
        float width = 0f;
        int keep = 0;
        for (int i = 0; i < text.Length; i++)
        {
            // With font 20 and width 100 on one line, maxWidth is 100. Twelve ASCII letters reach
            // 120, and keep stops at 8, where width 80 still leaves 20 for the ellipsis, giving
            // eight letters plus the ellipsis. Five CJK characters total exactly 100 and are
            // returned whole.
            width += text[i] < 128 ? size * 0.5f : size;
            //留出省略号的宽度
            if (width + size <= maxWidth) { keep = i + 1; }
        }
        if (width <= maxWidth)
        {
            return text;
        }
        //被截断时开启碰撞体，用于悬停显示全文
        BoxCollider box = label.GetComponent<BoxCollider>();
        if (box != null) { box.enabled = true; }
        // The collider is only switched on here; this method never switches it off.
        return text.Substring(0, keep) + "…";
    }

    /// <summary>
    /// 日期截取：“日期”只保留日期，“时间”保留日期和时分
    /// </summary>
    public string DateTruncation(string value, string mode)
    {
        if (string.IsNullOrEmpty(value) || value.Equals("-"))
        {
            return "-";
        }
        // The first space or T splits the date from the time. When i <= 0 (no separator, or one at
        // the start), the value is returned unchanged, as it is for any mode other than the two
        // handled.
        int i = value.IndexOfAny(new char[] { ' ', 'T' });
        if (i <= 0)
        {
            return value;
        }
        if (mode.Equals("日期"))
        {
            return value.Substring(0, i);
        }
        if (mode.Equals("时间"))
        {
            // For yyyy-MM-dd HH:mm:ss the time part is cut before its second colon, giving
            // yyyy-MM-dd HH:mm; with fewer than two colons the time part is kept whole.
            string time = value.Substring(i + 1);
            int first = time.IndexOf(':');
            int second = first < 0 ? -1 : time.IndexOf(':', first + 1);
            if (second > 0) { time = time.Substring(0, second); }
            return value.Substring(0, i) + " " + time;
        }
        return value;
    }

    /// <summary>
    /// 触发Onhover确定鼠标图标：在按钮上为悬停图标，离开为常态图标
    /// </summary>
    public void InMouse(bool isOver)
    {
        if (isOver)
        {
            Cursor.SetCursor(MouseTexture, new Vector2(15, 5), CursorMode.Auto);
        }
        else
        {
            Cursor.SetCursor(MouseTexture1, new Vector2(8, 2), CursorMode.Auto);
        }
    }

    /// <summary>
    /// 重置按钮的状态：取消右侧按钮的选中标记，恢复被禁用的按钮
    /// </summary>
    public void ResetBtn()
    {
        // Re-enables the colliders of every button CloseBtn disabled, skipping destroyed ones,
        // then empties the list; a button recorded twice is simply re-enabled twice.
        for (int i = 0; i < closeBtns.Count; i++)
        {
            if (closeBtns[i] != null && closeBtns[i].GetComponent<BoxCollider>() != null)
            {
                closeBtns[i].GetComponent<BoxCollider>().enabled = true;
            }
        }
        closeBtns.Clear();
        if (RightBtnManager.Instance != null && RightBtnManager.Instance.btn != null)
        {
            for (int i = 0; i < RightBtnManager.Instance.btn.Count; i++)
            {
                SetCheckmark(RightBtnManager.Instance.btn[i], 0f);
            }
        }
    }

    /// <summary>
    /// 重置后选中当前点击的按钮（btn可为空）
    /// </summary>
    public void ResetBtn(GameObject btn)
    {
        ResetBtn();
        // The full reset runs first, so btn is marked only after all right buttons have been
        // cleared.
        if (btn != null)
        {
            SetCheckmark(btn, 1f);
        }
    }

    void SetCheckmark(GameObject btn, float alpha)
    {
        Transform checkmark = btn.transform.Find("Checkmark");
        // A button without a Checkmark child or without a UISprite on it is left as is; only the
        // alpha of the fixed yellow changes.
        if (checkmark != null && checkmark.GetComponent<UISprite>() != null)
        {
            checkmark.GetComponent<UISprite>().color = new Color(1f, 0.92f, 0.016f, alpha);
        }
    }

    /// <summary>
    /// 禁用按钮，直到下一次ResetBtn
    /// </summary>
    public void CloseBtn(GameObject btn)
    {
        // Only buttons with a BoxCollider are disabled and recorded, so ResetBtn never touches the
        // others.
        if (btn != null && btn.GetComponent<BoxCollider>() != null)
        {
            btn.GetComponent<BoxCollider>().enabled = false;
            closeBtns.Add(btn);
        }
    }

    /// <summary>
    /// 销毁所有子物体
    /// </summary>
    public void Destruction(Transform parent)
    {
        while (parent.childCount > 0)
        {
            Transform child = parent.GetChild(0);
            // Destroy takes effect only at the end of the frame, so detaching first is what makes
            // childCount drop and lets the loop end.
            child.SetParent(null);
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// 物体快速闪白，seconds秒后停止
    /// </summary>
    public void Flash(GameObject node, float seconds)
    {
        if (node == null)
        {
            return;
        }
        Highlighter h = node.GetComponent<Highlighter>();
        if (h == null) { h = node.AddComponent<Highlighter>(); }
        // Flashes between opaque and fully transparent white at frequency 5.
        h.FlashingOn(Color.white, new Color(1f, 1f, 1f, 0f), 5f);
        int n;
        flashCount.TryGetValue(h, out n);
        // Each call numbers its flash. For example, Flash(x, 3) at 0 s gets 1 and Flash(x, 3) at 2
        // s gets 2; at 3 s the first FlashOff sees 2 and leaves x flashing, and at 5 s the second
        // stops it.
        flashCount[h] = ++n;
        StartCoroutine(FlashOff(h, n, seconds));
    }

    IEnumerator FlashOff(Highlighter h, int n, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        int last;
        //期间再次闪烁则由最后一次负责停止
        if (flashCount.TryGetValue(h, out last) && last == n)
        {
            // Removing the entry restarts the numbering at 1; the null check covers a highlighter
            // destroyed during the wait.
            flashCount.Remove(h);
            if (h != null) { h.FlashingOff(); }
        }
    }

    /// <summary>
    /// 一级定位：关闭列表，摄像机定位到与图标同名的模型
    /// </summary>
    public void DWMiniModel(GameObject icon, GameObject panelBackground)
    {
        GameObject prefabs = GameObject.Find("PrefabsObjects");
        Transform marker = prefabs == null ? null : prefabs.transform.Find(icon.name);
        // The panel closes whether or not a marker named like the icon exists under
        // PrefabsObjects; the camera moves only when one does.
        ShowPanel_UI.GetComponent<ShowPanelManager>().Close(panelBackground);
        if (marker != null)
        {
            Camera.main.GetComponent<CameraStateOperate>().initDW(marker.position);
        }
    }

    /// <summary>
    /// 下载图片，spec = 图片地址,类别,类型|AutoId；图片名为 图片地址|类别|类型|AutoId
    /// </summary>
    public void GetTexture(string spec)
    {
        StartCoroutine(LoadTexture(spec));
    }

    IEnumerator LoadTexture(string spec)
    {
        // Parsed from the end, so the image path may contain commas. For example,
        // img/a,b.png,K,DeviceInfo|7 gives the path img/a,b.png, kind K and the name
        // img/a,b.png|K|DeviceInfo|7. The spec needs at least two commas.
        int last = spec.LastIndexOf(',');
        int mid = spec.LastIndexOf(',', last - 1);
        string imagePath = spec.Substring(0, mid);
        string kind = spec.Substring(mid + 1, last - mid - 1);
        string typeAndId = spec.Substring(last + 1);
        string texName = imagePath + "|" + kind + "|" + typeAndId;
        List<Texture2D> list;
        switch (typeAndId.Split('|')[0])
        {
            case "MajorHazardsInfo":
                list = majorTextureList;
                break;
            case "MonitoringPointInfo":
                list = monitoringTextureList;
                break;
            case "DeviceInfo":
                list = deviceTextureList;
                break;
            // Every other type, including RectificatioInfo, goes to the rectification list.
            default:
                list = rectificatioTextureList;
                break;
        }
        WWW www = new WWW(GetUrl + imagePath);
        yield return www;
        // Failed downloads are dropped silently, and a texture whose name is already in the list
        // is not added again.
        if (string.IsNullOrEmpty(www.error) && www.texture != null && !list.Exists(t => t.name == texName))
        {
            Texture2D texture = www.texture;
            texture.name = texName;
            list.Add(texture);
        }
    }

    /// <summary>
    /// 巡视勾选按钮与顶部类型按钮同步（顶部按钮无开关状态时默认选中），并设置全选按钮
    /// </summary>
    /// <param name="togs">巡视勾选按钮</param>
    /// <param name="upBtn">顶部类型按钮</param>
    /// <param name="selectAll">全选按钮</param>
    public void SynchronismTogs(List<GameObject> togs, List<GameObject> upBtn, GameObject selectAll)
    {
        bool all = true;
        for (int i = 0; i < togs.Count; i++)
        {
            bool value = true;
            string type = togs[i].name.Split('|')[0];
            for (int j = 0; j < upBtn.Count; j++)
            {
                // Matched by the prefix before '|'. When several top buttons match, the last one's
                // value wins; with no match the toggle is set on.
                if (upBtn[j] != null && upBtn[j].name.Split('|')[0].Equals(type) && upBtn[j].GetComponent<UIToggle>() != null)
                {
                    value = upBtn[j].GetComponent<UIToggle>().value;
                }
            }
            togs[i].GetComponent<UIToggle>().value = value;
            all = all && value;
        }
        // Select-all is on only if every toggle ended on, which also holds for an empty list.
        selectAll.GetComponent<UIToggle>().value = all;
    }

    /// <summary>
    /// 刷新巡视勾选按钮的选中标记
    /// </summary>
    public void RefushTogs()
    {
        for (int i = 0; i < Togs.Count; i++)
        {
            SetCheckmark(Togs[i], Togs[i].GetComponent<UIToggle>().value ? 1f : 0f);
        }
    }

    /// <summary>
    /// 在模型下创建特效子物体LootShortBlue（visible为是否立即显示）
    /// </summary>
    public void CreatLootShortBlue(Transform marker, bool visible)
    {
        Transform effect = marker.Find("LootShortBlue");
        // An existing effect child is reused, so repeated calls never stack effects; hidden means
        // scale zero rather than inactive.
        if (effect == null)
        {
            effect = new GameObject("LootShortBlue").transform;
            effect.SetParent(marker, false);
        }
        effect.localPosition = Vector3.zero;
        effect.localScale = visible ? Vector3.one * 1.5f : Vector3.zero;
    }

    /// <summary>
    /// 巡视开始：背板移到观察面板上方待用，并记住模型的原材质
    /// </summary>
    public void InitObserver_Panel()
    {
        showBackGround.SetActive(false);
        showBackGround.transform.localScale = Vector3.zero;
        showBackGround.transform.localPosition = Vector3.up * 250;
        GameObject prefabs = GameObject.Find("PrefabsObjects");
        if (prefabs == null)
        {
            return;
        }
        // Includes inactive renderers; renderers already recorded are skipped, so a second call
        // keeps the first saved materials.
        foreach (Renderer r in prefabs.GetComponentsInChildren<Renderer>(true))
        {
            if (!oldMaterials.ContainsKey(r) && r.material != holographic_material)
            {
                oldMaterials[r] = r.material;
            }
        }
    }

    /// <summary>
    /// 巡视结束：背板回到ShowPanel_UI下的初始状态
    /// </summary>
    public void RestoreObserver_Panel()
    {
        // Reparented first, because the local position saved in Awake is relative to ShowPanel_UI.
        showBackGround.transform.SetParent(ShowPanel_UI.transform);
        showBackGround.transform.localPosition = showBackGroundPos;
        showBackGround.transform.localScale = Vector3.zero;
        showBackGround.SetActive(false);
    }

    /// <summary>
    /// 恢复模型原材质，去掉名字中的“#remove”，移除LootShortBlue特效
    /// </summary>
    public void ReplaceOldModle()
    {
        foreach (KeyValuePair<Renderer, Material> pair in oldMaterials)
        {
            if (pair.Key != null) { pair.Key.material = pair.Value; }
        }
        // Cleared so the next InitObserver_Panel records the materials afresh.
        oldMaterials.Clear();
        GameObject prefabs = GameObject.Find("PrefabsObjects");
        if (prefabs == null)
        {
            return;
        }
        foreach (Transform marker in prefabs.transform)
        {
            marker.name = marker.name.Replace("#remove", string.Empty);
            Transform effect = marker.Find("LootShortBlue");
            if (effect != null)
            {
                // Detached before Destroy, so a later Find for LootShortBlue in the same frame,
                // such as in CreatLootShortBlue, no longer returns the dying object.
                effect.SetParent(null);
                Destroy(effect.gameObject);
            }
        }
    }
}
