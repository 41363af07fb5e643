/*
 * Builds scene objects from Resources prefabs: NGUI labels and buttons, arrow markers along a
 * path, the touring figure and route flags. CreateArrow lays arrows from path nodes and numbers
 * them through the shared Singleton.Instance.iPlaneCount. Each arrow goes into TextureNode[iCount]
 * and takes the only NavMeshAgent in the chain, while the previous arrow gives its agent up and
 * its position is appended to PathManager.Instance.DownPathLine. CreateTouringModel picks the
 * surface or underground variant and then hands the figure to PathManager and the camera. The
 * surface variant reads the TextureNode lists, so arrows must be created before it runs.
 */
using UnityEngine;



using DG.Tweening;
using System;
using System.Timers;

public class CreateObject : MonoBehaviour {
    #region  创建label
    /// <summary>
    /// 创建Label(UI界面中取消勾选动态的，不然会出问题)
    /// </summary>
    public GameObject CreateLabel(string name, Transform parent, int width, int height, Vector3 scale, Vector3 pos,int fontSize,NGUIText.Alignment align)
    {
        // The prefab at this Resources path must carry a UILabel. It is spawned at the origin and
        // re-parented, then its local values are set.
        GameObject prefabs = Instantiate(Resources.Load(name), Vector3.zero, Quaternion.identity) as GameObject;
        prefabs.GetComponent<Transform>().SetParent(parent);
        prefabs.GetComponent<UILabel>().width = width;
        prefabs.GetComponent<UILabel>().height = height;
        // These are set after SetParent, so scale and pos are relative to the parent rather than
        // the spawn point.
        prefabs.GetComponent<Transform>().localScale = scale;
        prefabs.GetComponent<Transform>().localPosition = pos;
        prefabs.GetComponent<UILabel>().fontSize = fontSize;
        prefabs.GetComponent<UILabel>().alignment = align;
        return prefabs;
    }
    #endregion

    #region  创建Button
    /// <summary>
    /// 创建Button
    /// </summary>
    public GameObject CreateSprite(string name, Transform parent, string spriteName, Vector3 scale, Vector3 pos, int width, int height, UIBasicSprite.Type type, bool Switch)
    {
        // The prefab must carry both UIButton and UISprite; spriteName becomes the button's normal
        // sprite.
        GameObject prefabs = Instantiate(Resources.Load(name), Vector3.zero, Quaternion.identity) as GameObject;
        prefabs.GetComponent<Transform>().SetParent(parent);
        prefabs.GetComponent<UIButton>().normalSprite = spriteName;
        prefabs.GetComponent<Transform>().localScale = scale;
        prefabs.GetComponent<Transform>().localPosition = pos;
        prefabs.GetComponent<UISprite>().width = width;
        prefabs.GetComponent<UISprite>().height = height;
        prefabs.GetComponent<UISprite>().type = type;
        // Only when Switch is true is a trigger BoxCollider added, sized width × height × 0. For
        // example, 200 × 60 gives a flat 200 × 60 box.
        if (Switch)
        {
            prefabs.AddComponent<BoxCollider>().isTrigger = Switch;
            prefabs.GetComponent<BoxCollider>().size = new Vector3(width, height, 0f);
        }
        return prefabs;
    }
    #endregion

    /// <summary>
    /// If iNumber &gt; 0, this spawns iNumber arrows stepping from ObtNode[j]; otherwise it spawns
    /// one arrow on ObtNode[j]. ObtNode[j + 1] must exist for the facing direction, and
    /// TextureNode[iCount] must already exist. Returns the last arrow spawned.
    /// </summary>
    public GameObject CreateArrow(Vector3[] ObtNode,int j,int iCount,int iNumber,float eachOneX, float eachOneY, float eachOneZ)
    {
        GameObject plane = null;
        if (iNumber > 0)
        {
            for (int i = 0; i < iNumber; i++)
            {
                // For example, node (0,0,0) with step (2,0,1) and iNumber 3 gives arrows at
                // (0,0,0), (2,0,1) and (4,0,2).
                float x = ObtNode[j].x + (eachOneX * i);
                float y = ObtNode[j].y + eachOneY * i;
                float z = ObtNode[j].z + eachOneZ * i;
                plane = Instantiate(Resources.Load("Prefabs/Arrow1")) as GameObject;
                plane.transform.SetParent(GameObject.Find("PathParent").transform);
                plane.transform.localScale = new Vector3(0.06f, 0.1f, 0.1f);
                // The arrow first faces along the segment direction; Rotate(0,180,0) then turns it
                // about its Y axis to point the other way.
                plane.transform.rotation = Quaternion.LookRotation(ObtNode[j + 1] - ObtNode[j]);
                plane.transform.Rotate(0, 180, 0);
                plane.transform.position = new Vector3(x, y, z);
                // After the increment, "Arrow" + (count − 1) names the arrow placed just before
                // this one, which the lookup below relies on.
                Singleton.Instance.iPlaneCount += 1;
                plane.name = "Arrow" + Singleton.Instance.iPlaneCount;
                Singleton.Instance.TextureNode[iCount].Add(plane);
                if (Singleton.Instance.iPlaneCount > 1)
                {
                    // The previous arrow loses its NavMeshAgent and its position joins
                    // DownPathLine. DownPathLine therefore collects arrow positions in creation
                    // order, and only the newest arrow holds an agent.
                    if (GameObject.Find("Arrow" + (Singleton.Instance.iPlaneCount - 1)) != null)
                    {
                        Destroy(GameObject.Find("Arrow" + (Singleton.Instance.iPlaneCount - 1)).GetComponent<NavMeshAgent>());
                        PathManager.Instance.DownPathLine.Add(GameObject.Find("Arrow" + (Singleton.Instance.iPlaneCount - 1)).transform.position);
                    }
                }
                plane.AddComponent<NavMeshAgent>().enabled = true;
            }
        }
        else
        {
            // This is the single-arrow case: the setup matches the loop, but the arrow sits
            // exactly on ObtNode[j].
            plane = Instantiate(Resources.Load("Prefabs/Arrow1")) as GameObject;
            plane.transform.SetParent(GameObject.Find("PathParent").transform);
            plane.transform.localScale = new Vector3(0.06f, 0.1f, 0.1f);
            plane.transform.rotation = Quaternion.LookRotation(ObtNode[j + 1] - ObtNode[j]);
            plane.transform.Rotate(0, 180, 0);
            plane.transform.position = ObtNode[j];
            Singleton.Instance.iPlaneCount += 1;
            plane.name = "Arrow" + Singleton.Instance.iPlaneCount;
            Singleton.Instance.TextureNode[iCount].Add(plane);
            if (Singleton.Instance.iPlaneCount > 1)
            {
                if (GameObject.Find("Arrow" + (Singleton.Instance.iPlaneCount - 1)) != null)
                {
                    Destroy(GameObject.Find("Arrow" + (Singleton.Instance.iPlaneCount - 1)).GetComponent<NavMeshAgent>());
                    PathManager.Instance.DownPathLine.Add(GameObject.Find("Arrow" + (Singleton.Instance.iPlaneCount - 1)).transform.position);
                }
            }
            plane.AddComponent<NavMeshAgent>().enabled = true;
        }
        return plane;
    }

    /// <summary>
    /// Only the literal "井上" selects the surface variant; any other string goes to
    /// CreateDwonTouringModel. The variant fills people by reference, and the Observer, PathManager
    /// and camera steps then use it.
    /// </summary>
    public void CreateTouringModel(string UpOrDwon)
    {
        RightDownManager.Instance.MiniMapParent.SetActive(true);
        DrowLineClass drowLineClass = new DrowLineClass();
        GameObject people = null;
        if (UpOrDwon.Equals("井上"))
        {
           CreateUpTouringModel(ref people);
        }
        else
        {
            CreateDwonTouringModel(ref people);
        }
        people.AddComponent<Observer>().AddGetDistance();//给小人添加检查脚本
        PathManager.Instance.people = people;
        Camera.main.GetComponent<CameraStateManager>().ChangeState<CameraStateDive>();
    }
    /// <summary>
    /// CurrentLineNode nodes lose their agents and LineRenderers first. The last arrow of the last
    /// TextureNode group then gives up its agent, and its position is appended to DownPathLine.
    /// </summary>
    public void CreateUpTouringModel(ref GameObject people)
    {
        for (int i = 0; i < Singleton.Instance.CurrentLineNode.Count; i++)
        {
            Singleton.Instance.CurrentLineNode[i].GetComponent<NavMeshAgent>().enabled = false;
            Destroy(Singleton.Instance.CurrentLineNode[i].GetComponent<LineRenderer>());
        }
        // The index [Count − 1][last.Count − 1] picks the last arrow of the last group; an empty
        // outer or last list makes the List indexer throw.
        if (Singleton.Instance.TextureNode[Singleton.Instance.TextureNode.Count-1][Singleton.Instance.TextureNode[Singleton.Instance.TextureNode.Count-1].Count - 1].GetComponent<NavMeshAgent>() != null)  //判断隧道倒数第一个平面是否添加了寻路组件，有的话，先清零
        {
            Destroy(Singleton.Instance.TextureNode[Singleton.Instance.TextureNode.Count - 1][Singleton.Instance.TextureNode[Singleton.Instance.TextureNode.Count - 1].Count - 1].GetComponent<NavMeshAgent>());
            PathManager.Instance.DownPathLine.Add(Singleton.Instance.TextureNode[Singleton.Instance.TextureNode.Count - 1][Singleton.Instance.TextureNode[Singleton.Instance.TextureNode.Count - 1].Count - 1].transform.position);
        }
        people = Instantiate(Resources.Load("Prefabs/gongren")) as GameObject;
        people.transform.position = Singleton.Instance.TextureNode[0][0].transform.position;
        RightDownManager.Instance.MiniMapParent.GetComponent<MiniMapFollow>().InitCameraLocation(people, "井上");
        // The figure looks at the second arrow of the first group; if that group holds one arrow,
        // it looks at the first arrow of the second group instead, so TextureNode[1] must then
        // exist.
        if (Singleton.Instance.TextureNode[0].Count > 1)
        {
            people.transform.LookAt(Singleton.Instance.TextureNode[0][1].transform.position);
        }
        else
        {
            people.transform.LookAt(Singleton.Instance.TextureNode[1][0].transform.position);
        }
        people.name = "gongren";
        Detectioner.Instance.CurrentSpeed = 0;
        // The Pathing value is speed ÷ 0.005: here 0 gives 0, and the underground speed 0.05 gives
        // 10.
        LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetSpeed(Detectioner.Instance.CurrentSpeed / 0.005f);
        people.transform.FindChild("gongren1").GetComponent<Animator>().SetInteger("Idle", 0);
        Camera.main.GetComponent<CameraStatePatrol>().SetDistance("井上",people);
        PathManager.Instance.HiddenPath(0);
    }
    public void CreateDwonTouringModel(ref GameObject people)
    {
        // Underground, the figure is a Sphere scaled 15 and placed on the first CurrentLineNode.
        // It keeps the name "gongren" used by the surface figure.
        people = Instantiate(Resources.Load("Prefabs/Sphere")) as GameObject;
        people.transform.position = Singleton.Instance.CurrentLineNode[0].transform.position;
        people.transform.localScale = Vector3.one*15;
        RightDownManager.Instance.MiniMapParent.GetComponent<MiniMapFollow>().InitCameraLocation(people, "井下");
        people.name = "gongren";
        Detectioner.Instance.CurrentSpeed = 0.05f;
        LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetSpeed(Detectioner.Instance.CurrentSpeed/0.005f);
        Camera.main.GetComponent<CameraStatePatrol>().SetDistance("井下",people);
    }

    #region 创建路径节点
    public GameObject CreateRoutePoint(Vector3 startPos,string UpOrDown,string name)
    {
        GameObject RoutePoint = Instantiate(Resources.Load("Prefabs/qizi"), startPos, Quaternion.identity) as GameObject;
        // The flag is scale 3 for "井上" and 15 for any other value, matching the 15× underground
        // figure.
        RoutePoint.transform.localScale = UpOrDown.Equals("井上") ? Vector3.one * 3 : Vector3.one * 15;
        RoutePoint.name = name;
        return RoutePoint;
    }
    #endregion
}
