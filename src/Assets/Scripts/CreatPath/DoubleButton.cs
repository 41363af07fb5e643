/*
 * Moves the point it is attached to when the left button is double-clicked on a layer-12 surface,
 * then redraws the route through all current nodes. Drag adds this component to the pressed point
 * and removes it from every other point, so only one point answers double clicks at a time.
 */
using UnityEngine;

public class DoubleButton : MonoBehaviour {
    /// <summary>
    /// Real time of the last left release whose ray hit any collider; it is set in Start so the
    /// first gap is measured from startup.
    /// </summary>
    private double lastClickTime;
    private DrowLineClass drowLineClass;                //画线类！
    private float Scale = 0.3f;

    private void Start() {
        lastClickTime = Time.realtimeSinceStartup;
        drowLineClass = new DrowLineClass();
    }

    //Update里调用CheckCreateCube()方法，通过double click移动路线点！
    private void Update() {
        if (Input.GetMouseButtonUp(0)) {
            CheckDoubleClickMove();
        }
    }

    //通过鼠标左键双击把路线点移到点击位置并重画路线
    private void CheckDoubleClickMove() {
        Ray ray;
        RaycastHit hit;

        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit)) {
            // Example: releases at 5.00 s and 5.15 s give 0.15 < 0.2, so the point moves; the
            // first of the two clicks may hit any layer.
            if (hit.collider.gameObject.layer == 12 && (Time.realtimeSinceStartup - lastClickTime < 0.2)) {
                #region  取消NavMeshAgent　！
                /************ NavMeshAgent三件套：禁用再赋值再启用 **************/
                this.GetComponent<NavMeshAgent>().enabled = false;
                /******************  重新赋值  *********************/
                this.transform.position = hit.point;
                /***********  启用NavMeshAgent  ********************/
                this.GetComponent<NavMeshAgent>().enabled = true;
                #endregion

                // Passing the full node count redraws the whole route, the same call Drag makes on
                // mouse release.
                drowLineClass.DrowLine(PathManager.Instance.LineWidth, PathManager.Instance.RouterColors, Singleton.Instance.CurrentLineNode.Count);
            }
            // Updated on every hit, whatever the layer, so this release starts the next
            // double-click window.
            lastClickTime = Time.realtimeSinceStartup;
        }
    }
}
