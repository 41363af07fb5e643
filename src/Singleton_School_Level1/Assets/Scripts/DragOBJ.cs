/*
 * Lets the user drag this object with the mouse at a constant camera depth. On release it returns
 * the camera to idle and sends the final position to the page's JavaScript function tempPos.
 */
using UnityEngine;
using DG.Tweening;

public class DragOBJ : MonoBehaviour
{
    private Vector3 offset;//偏移
    private Vector3 screenSpace;//屏幕坐标
	void Start ()
    {
       
	}
    // 鼠标按下时
    void OnMouseDown()
    {
        screenSpace = Camera.main.WorldToScreenPoint(transform.position);
        // Storing the offset between the object and the cursor's world point keeps the object from
        // snapping its centre to the cursor when a drag starts.
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
    }
    //在鼠标拖拽时
    void OnMouseDrag()
    {
        // Locking the camera on every drag frame stops the drag from moving the view as well.
        CameraStateManager.Instance.ChangeState<CameraStateLock>();
        Vector3 screenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(screenPoint) + offset;
        transform.position = curPosition;
    }
    void OnMouseUp()
    {
        CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        Application.ExternalCall("tempPos", FrontData.LocalChanger(transform.position.ToString()));
    }
}
