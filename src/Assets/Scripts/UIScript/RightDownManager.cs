/*
 * Keeps the first awakened instance in a static field, then finds the MiniMapParent child,
 * initialises its MiniMapFollow and hides it.
 */
using UnityEngine;

/// <summary>
/// 右下小地图管理
/// </summary>
public class RightDownManager : MonoBehaviour {
    private static RightDownManager instance;
    public GameObject MiniMapParent;

    public static RightDownManager Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        // Later copies are not stored here but still run Init.
        if (instance == null)
        {
            instance = this;
        }
        Init();
    }

    private void Init()
    {
        MiniMapParent = transform.FindChild("MiniMapParent").gameObject;
        MiniMapParent.GetComponent<MiniMapFollow>().Init();
        MiniMapParent.SetActive(false);
    }
}
