using UnityEngine;

/// <summary>
/// 只用于LeftBtnManager.DestroyScript("DompleteData")的移除，没有成员
/// </summary>
public class DompleteData : MonoBehaviour
{
}
