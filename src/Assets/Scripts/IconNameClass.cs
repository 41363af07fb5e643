/*
 * Shows a tip for hovered icons. On mouse enter the icon is resolved to tip text through the
 * table, and if found, ShowTips is scheduled through the icon's TimerClass; ShowTips writes the
 * text into the shared tips object and places it above the icon. On mouse exit, Exit is called on
 * that timer and the tip is moved to a fixed position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 图标提示：鼠标悬停图标片刻后在图标旁显示图标的含义（Tips）
/// </summary>
public class IconNameClass
{
    //提供所有图标名的字典集合（图标名 → 提示文字）
    private Dictionary<string, string> iconNames = new Dictionary<string, string>
    {
        { "详情", "详情" },
        { "定位", "定位" },
        { "二维码", "二维码" },
        { "整改", "整改记录" },
        { "视频", "视频" },
        { "编辑", "编辑" },
        { "播放", "播放" },
        { "删除", "删除" },
        { "Thumbnail", "图片" }
    };

    public void MouseEnter(GameObject icon)
    {
        string text = GetIconName(icon);
        // Icons with no table entry get no timer, so no tip is shown for them.
        if (text != null)
        {
            TimerClass.Get(icon).SetHigTime(0.5f, 0, () => ShowTips(icon, text));
        }
    }

    public void MouseExit(GameObject icon)
    {
        if (icon.GetComponent<TimerClass>())
        {
            icon.GetComponent<TimerClass>().Exit();
        }
        // The tip is moved even when the icon has no timer.
        ShowPanelManager.Instance.tips.transform.position = new Vector3(8888, 8888, 8888);
    }

    void ShowTips(GameObject icon, string text)
    {
        GameObject tips = ShowPanelManager.Instance.tips;
        tips.GetComponentInChildren<UILabel>().text = text;
        //图标上方30像素
        tips.transform.position = icon.transform.TransformPoint(Vector3.up * 30);
    }

    /// <summary>
    /// 按图标的图片名查找，找不到再按物体名（如"Thumbnail|…"）查找
    /// </summary>
    string GetIconName(GameObject icon)
    {
        string text = null;
        // Tried in order: the button's normal sprite, the sprite name, then the object name up to
        // the first '|'. An object named Thumbnail|5 whose sprite names match nothing resolves to
        // 图片.
        if (icon.GetComponent<UIButton>())
        {
            text = Lookup(icon.GetComponent<UIButton>().normalSprite);
        }
        if (text == null && icon.GetComponent<UISprite>())
        {
            text = Lookup(icon.GetComponent<UISprite>().spriteName);
        }
        if (text == null)
        {
            text = Lookup(icon.name.Split('|')[0]);
        }
        return text;
    }

    string Lookup(string key)
    {
        string text;
        // An empty or null key is rejected before TryGetValue, which would throw on null.
        if (!string.IsNullOrEmpty(key) && iconNames.TryGetValue(key, out text))
        {
            return text;
        }
        return null;
    }
}
