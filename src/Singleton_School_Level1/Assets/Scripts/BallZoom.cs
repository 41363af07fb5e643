/*
 * Each frame this measures the distance from the main camera; past 30 units it scales the object
 * uniformly to distance × 0.035, so 40 units gives 1.4.
 */
using UnityEngine;

public class BallZoom : MonoBehaviour {
    private float dis;
    private float specified;
    private float scale;
    Transform Target;
    void Start()
    {
        Target = Camera.main.transform;
        specified = 30;
        scale = 0.035f;
    }
    void Zoom()
    {
        dis = Vector3.Distance(Target.position, transform.position);
        if (dis > specified)
        {
            transform.localScale = Vector3.one * dis * scale;
        }
    }
    void Update()
    {
        Zoom();
    }
}
