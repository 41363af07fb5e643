/*
 * Moves the sibling BGPanel onto this object's local position whenever Over is called; the panel
 * is looked up once in Start.
 */
using UnityEngine;

public class MouseEnter : MonoBehaviour {
    private GameObject BGPanel;

    void Start() {
        BGPanel = this.transform.parent.FindChild("BGPanel").gameObject;
    }

    void Update() {
    }

    public void Over() {
        BGPanel.transform.localPosition = this.transform.localPosition;
    }

    public void Out() {
    }
}
