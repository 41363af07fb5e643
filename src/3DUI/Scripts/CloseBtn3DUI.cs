/*
 * Close button for a 3D panel: it turns gray on hover, restores its color on exit or click, and on
 * click closes the nearest parent My3DUI.
 */
using UnityEngine;

public class CloseBtn3DUI : MonoBehaviour
{
    Color originalColor;
    Color hoverColor = new Color(177f / 255f, 177f / 255f, 177f / 255f);
    void OnMouseDown()
    {
        gameObject.GetComponent<MeshRenderer>().material.color = originalColor;
        gameObject.GetComponentInParent<My3DUI>().Close3DUI();
    }
    void OnMouseEnter()
    {
        originalColor = gameObject.GetComponent<MeshRenderer>().material.color;
        gameObject.GetComponent<MeshRenderer>().material.color = hoverColor;
    }
    void OnMouseExit()
    {
        gameObject.GetComponent<MeshRenderer>().material.color = originalColor;
    }
}
