/*
 * Half a second after Start, this shows the ScrollBar under "Detectioner_ShowGroud" by setting its
 * alpha to 0.999, but only if this label's text has 55 or more characters.
 */
using UnityEngine;

public class repairScroBar : MonoBehaviour
{
    private UILabel text;
    private UIScrollBar scro;
    void Start()
    {
        text = gameObject.GetComponent<UILabel>();
        scro = GameObject.Find("Detectioner_ShowGroud").transform.FindChild("ScrollBar").GetComponent<UIScrollBar>();
        Invoke("showJuedg", 0.5f);
    }
    void showJuedg()
    {
        if (text.text.Length >= 55)
        {
            scro.alpha = 0.999f;
        }
    }
}
