/*
 * Looks for colliders within 3 units whose names contain "Uplumian". For each one, it hides every
 * other "Uplumian" child of "Factory", then removes this script through LeftBtnManager.
 */
using UnityEngine;

public class CloseLuMian : MonoBehaviour {
    public void CloseLumian()
    {
        Collider[] cols = Physics.OverlapSphere(transform.position, 3f);
        Transform trans = GameObject.Find("Factory").transform;
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].name.Contains("Uplumian"))
            {
                for (int j = 0; j < trans.childCount; j++)
                {
                    // A child with the same name as the found collider stays active.
                    if (!cols[i].name.Equals(trans.GetChild(j).name) && trans.GetChild(j).name.Contains("Uplumian"))
                    {
                        trans.GetChild(j).gameObject.SetActive(false);
                    }
                }
            }
        }
        LeftBtnManager.Instance.DestroyScript("CloseLuMian",gameObject);
    }
}
