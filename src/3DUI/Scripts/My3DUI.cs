/*
 * Deactivates the whole object this component sits on, children included.
 */
using UnityEngine;

/// <summary>
/// 3D界面：点击关闭按钮（CloseBtn3DUI）时隐藏自己
/// </summary>
public class My3DUI : MonoBehaviour
{
    public void Close3DUI()
    {
        gameObject.SetActive(false);
    }
}
