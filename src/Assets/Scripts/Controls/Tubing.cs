/*
 * Tints this object's own mesh with a fixed hover color while the mouse is over its collider, or
 * every child mesh when it has no mesh itself, and puts back the color saved on enter when the
 * mouse leaves. OnMouseEnter must run before OnMouseExit, because the saved color is only captured
 * on enter.
 */
using UnityEngine;

public class Tubing : MonoBehaviour {

    /// <summary>
    /// Holds one color only, even when several child meshes are tinted.
    /// </summary>
    private Color originalColor;                                    //变色前的初始颜色！
    private Color hoverColor = new Color(0.9254902f, 0.29803923f, 0.3372549f);                          //经过变色后的颜色！

    void Start() {
    }

    void Update() {
    }

    //鼠标经过是变色！
    void OnMouseEnter() {
        if (this.gameObject.GetComponent<MeshRenderer>() != null) {
            originalColor = this.gameObject.GetComponent<MeshRenderer>().material.color;
            this.gameObject.GetComponent<MeshRenderer>().material.color = hoverColor;
        }
        else {
            // Only the first child mesh's color is saved, so on exit every child gets that one
            // color back.
            originalColor = this.gameObject.GetComponentInChildren<MeshRenderer>().material.color;
            foreach (MeshRenderer mesh in this.gameObject.GetComponentsInChildren<MeshRenderer>()) {
                mesh.material.color = hoverColor;
            }
        }
    }
    //鼠标离开时变回原来的颜色！
    void OnMouseExit() {
        if (this.gameObject.GetComponent<MeshRenderer>() != null) {
            this.gameObject.GetComponent<MeshRenderer>().material.color = originalColor;
        }
        else {
            foreach (MeshRenderer mesh in this.gameObject.GetComponentsInChildren<MeshRenderer>()) {
                mesh.material.color = originalColor;
            }
        }
    }
}
