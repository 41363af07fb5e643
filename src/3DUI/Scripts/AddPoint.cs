/*
 * Spawns marker objects in the scene for the records of one type held in
 * Singleton.Instance.allInfo. InitPoint filters the records and sets the shared str_Level, then
 * asks InsPoint for a prefab from Resources/SmallModel. For risk points and major hazards,
 * InsPoint consults GetLenel, which rewrites str_Level to a digit that InitPoint then writes into
 * the object's name. Each spawned object is parented under the scene object PrefabsObjects and
 * recorded in the static prefabsObjects list, which Awake replaces with a new empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
public class AddPoint : MonoBehaviour
{
    /// <summary>
    /// Level passed between InitPoint, InsPoint and GetLenel for the item being placed: it holds
    /// the raw level text first, then the digit GetLenel sets.
    /// </summary>
    private string str_Level;
    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        // Requires an active object named PrefabsObjects when Awake runs, because Find returns
        // null otherwise and GetComponent on it throws.
        prefabs = GameObject.Find("PrefabsObjects").GetComponent<Transform>();
        prefabsObjects = new List<GameObject>();
    }
    /// <summary>
    /// 数据赋值
    /// </summary>
    /// <param name="pType"></param>
    private void InitPoint(MyPreType pType)
    {
        GameObject pointObject = null;
        foreach (DatasInfo item in Singleton.Instance.allInfo)
        {
                // Records at Vector3.zero count as unplaced and are skipped, as are records of
                // other types.
                if (item.localPosition != Vector3.zero && item.type == pType)
                {
                if (item.type == MyPreType.RiskPointInfo)
                {
                    this.str_Level = item.RiskLevel;//风险点
                }
                else if (item.type == MyPreType.MajorHazardsInfo)
                {
                    this.str_Level = item.ObjectLev;//危险源
                }
                    // Must follow the str_Level assignment, because InsPoint reads it to pick the
                    // risk or hazard prefab. It must also come before the name is built, because
                    // GetLenel replaces str_Level with the digit used there.
                    pointObject = InsPoint(pType);
                    prefabsObjects.Add(pointObject);
                    ///赋父物体
                    pointObject.GetComponent<Transform>().SetParent(prefabs);
                    //坐标
                    pointObject.transform.position = item.localPosition;
                //点上包含详细信息和自身坐标
                if (item.type == MyPreType.RiskPointInfo)
                {
                    // Example: a RiskPointInfo item with AutoId 12 and RiskLevel 二级 gets prefab
                    // fx2 and the name RiskPointInfo|12|2.
                    pointObject.name = item.type + "|" + item.AutoId.ToString() + "|" + this.str_Level;
                }
                else if (item.type == MyPreType.MajorHazardsInfo)
                {
                    pointObject.name = item.type + "|" + item.AutoId.ToString() + "|" + this.str_Level;
                }
                else
                {
                    // Other types leave the level field empty, for example CameraInfo|7|, so a
                    // stale str_Level from an earlier item never reaches their name.
                    pointObject.name = item.type + "|" + item.AutoId.ToString() + "|";
                }
                //给预制体添加脚本
                pointObject.AddComponent<PointPrefabs>();
                    pointObject.AddComponent<smallzoom>();
                    pointObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    // Links the spawned object back to the record it was built from.
                    pointObject.GetComponent<PointPrefabs>().data = item;
                //物体加层级
                pointObject.gameObject.layer = LayerMask.NameToLayer("Points");
                }
        }
    }
    /// <summary>
    /// 实例化
    /// </summary>
    /// <param name="pType"></param>
    private GameObject InsPoint(MyPreType pType)
    {
        StringBuilder sb = new StringBuilder();
        switch (pType)
        {
            case MyPreType.CameraInfo:
                sb.Append("sx"); break;
            case MyPreType.HiddenDangerInfo:
                sb.Append("yh"); break;
            case MyPreType.MonitoringPointInfo:
                sb.Append("jc"); break;
            case MyPreType.MajorHazardsInfo:
                sb.Append(GetLenel(str_Level, pType));
                break;
            case MyPreType.RiskPointInfo:
                sb.Append(GetLenel(str_Level, pType));
                break;
            case MyPreType.DangerOperAddressInfo:
                sb.Append("fxzy"); break;
            case MyPreType.DeviceInfo:
                sb.Append("sbd"); break;
        }
        // Loads SmallModel/<code> from Resources and instantiates it at the origin, for example sx
        // for a camera or wx3 for a level-three major hazard. InitPoint moves it to its place
        // afterwards.
        return (GameObject.Instantiate(Resources.Load<GameObject>("SmallModel/" + sb.ToString()), Vector3.zero, Quaternion.identity) as GameObject);
    }

    /// <summary>
    /// 获取风险等级
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    private string GetLenel(string level, MyPreType type)
    {
        // Maps 一级 to 四级 onto wx1–wx4 for major hazards and fx1–fx4 otherwise, also setting
        // str_Level to the matching digit. Any other text is returned unchanged, and str_Level
        // keeps it.
        switch (level)
        {
            case "一级":
                level = type == MyPreType.MajorHazardsInfo ? "wx1" : "fx1";
                str_Level = "1";
                break;
            case "二级":
                level = type == MyPreType.MajorHazardsInfo ? "wx2" : "fx2";
                str_Level = "2";
                break;
            case "三级":
                level = type == MyPreType.MajorHazardsInfo ? "wx3" : "fx3";
                str_Level = "3";
                break;
            case "四级":
                level = type == MyPreType.MajorHazardsInfo ? "wx4" : "fx4";
                str_Level = "4";
                break;
            default:
                break;
        }
        return level;
    }
    private Transform prefabs;
    public static List<GameObject> prefabsObjects;
}
