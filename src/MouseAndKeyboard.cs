using UnityEngine;

/// <summary>
/// 鼠标键盘控制摄像机
/// </summary>
public class MouseAndKeyboard :  MonoBehaviour{




}
