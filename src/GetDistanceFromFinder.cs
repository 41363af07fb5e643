/*
 * Hides the object at start, then each frame in Patrol state measures its distance to the path's
 * people object. Within 10 units it swaps in the holographic material, tags its name with
 * "#remove", spawns loot and joins the center popup queue. It then removes itself so this runs
 * only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GetDistanceFromFinder : MonoBehaviour
{
    private float m_distance;
    //是否改材质
    private bool IsChangeMatiral = false;
    // 放大属性赋值
    private bool IsChangeLocal = false;
    DoTweenClass doTweenClass;
    void Start()
    {
        doTweenClass = new DoTweenClass();
        transform.localScale = Vector3.zero;
    }

    void Update()
    {
        // When there is no people object or the state is not Patrol, the frame does nothing.
        if (PathManager.Instance.people != null && CameraStateManager.Instance.currentState.state == StateType.Patrol)
        {
            m_distance = Vector3.Distance(transform.position, PathManager.Instance.people.transform.position);

            if (m_distance <= 10)
            {
                // With children, only the children's renderers change and the parent's is left
                // alone; a name already tagged "#remove" skips the swap.
                if (transform.childCount >= 1 && !gameObject.name.Contains("#remove"))
                {
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        transform.GetChild(i).GetComponent<Renderer>().material = Singleton.Instance.holographic_material;
                    }
                }
                else if (!gameObject.name.Contains("#remove"))gameObject.GetComponent<Renderer>().material = Singleton.Instance.holographic_material;

                if (!gameObject.name.Contains("#remove")) gameObject.name = gameObject.name + "#remove";
                Singleton.Instance.CreatLootShortBlue(transform,false);
                // InitShowInfo runs only when the queue was empty, so a second object found while
                // a popup shows is just appended.
                if (CenterPopupManager.Instance.Queue.Count > 0)
                {
                    CenterPopupManager.Instance.Queue.Add(gameObject);
                }
                else
                {
                    CenterPopupManager.Instance.Queue.Add(gameObject);
                    PathManager.Instance.people.GetComponent<Observer>().InitShowInfo();
                }
                // Removing the component stops Update, so the approach is handled once.
                Destroy(GetComponent<GetDistanceFromFinder>());
            }
        }
    }
}
