using UnityEngine;

public class Tubing : MonoBehaviour {

    private Color oneColor;                                    //变色前的初始颜色！
    private Color towColor = new Color(0.9254902f, 0.29803923f, 0.3372549f);                          //经过变色后的颜色！

    void Start() {
    }

    void Update() {
    }

    //鼠标经过是变色！
    void OnMouseEnter() {
        if (this.gameObject.GetComponent<MeshRenderer>() != null) {
            oneColor = this.gameObject.GetComponent<MeshRenderer>().material.color;
            this.gameObject.GetComponent<MeshRenderer>().material.color = towColor;
        }
        else {
            oneColor = this.gameObject.GetComponentInChildren<MeshRenderer>().material.color;
            foreach (MeshRenderer mesh in this.gameObject.GetComponentsInChildren<MeshRenderer>()) {
                mesh.material.color = towColor;
            }
        }
    }
    //鼠标离开时变回原来的颜色！
    void OnMouseExit() {
        if (this.gameObject.GetComponent<MeshRenderer>() != null) {
            this.gameObject.GetComponent<MeshRenderer>().material.color = oneColor;
        }
        else {
            foreach (MeshRenderer mesh in this.gameObject.GetComponentsInChildren<MeshRenderer>()) {
                mesh.material.color = oneColor;
            }
        }
    }
}
