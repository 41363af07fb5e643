/*
 * Each frame rescales the object by its distance to the main camera: a fixed 0.8 within 30 units,
 * growing linearly beyond that.
 */
using UnityEngine;

/// <summary>
/// 模型点随相机距离缩放，近处保持原大小（巡检时被关闭并缩为0，重新开启后恢复大小）
/// </summary>
public class smallzoom : MonoBehaviour
{
    private float dis;
    private float specified;
    private float scale;
    Transform Target;
    void Start()
    {
        Target = Camera.main.transform;
        specified = 30;
        scale = 0.8f;
    }
    void Zoom()
    {
        dis = Vector3.Distance(Target.position, transform.position);
        if (dis > specified)
        {
            // Example: at 60 units the scale is 0.8 × 60 / 30 = 1.6, and the two branches meet at
            // exactly 30.
            transform.localScale = Vector3.one * scale * dis / specified;
        }
        else
        {
            transform.localScale = Vector3.one * scale;
        }
    }
    void Update()
    {
        Zoom();
    }
}
