using UnityEngine;

/// <summary>
/// 摄像机路线规划
/// </summary>
public class PathCmaerass :  MonoBehaviour {


}
