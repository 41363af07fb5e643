using UnityEngine;

public class CloseBtn3DUI : MonoBehaviour
{
    Color oneColor;
    Color towColor = new Color(177f / 255f, 177f / 255f, 177f / 255f);
    void OnMouseDown()
    {
        gameObject.GetComponent<MeshRenderer>().material.color = oneColor;
        gameObject.GetComponentInParent<My3DUI>().Close3DUI();
    }
    void OnMouseEnter()
    {
        oneColor = gameObject.GetComponent<MeshRenderer>().material.color;
        gameObject.GetComponent<MeshRenderer>().material.color = towColor;
    }
    void OnMouseExit()
    {
        gameObject.GetComponent<MeshRenderer>().material.color = oneColor;
    }
}
