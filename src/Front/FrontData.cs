/*
 * Turns arrays of deserialized DatasInfo records into shared lists on Singleton.Instance, then has
 * the UI and 3D scene build from those lists. InitAllInfo parses each record's '@'-separated
 * position and copies its type-specific id, name and address into common fields. It queues image
 * downloads through Singleton.Instance.GetTexture and files each record in one of three lists by
 * type. It then refreshes the matching panel through InitPanel and sends InitPoint to the MyModels
 * object. InitAllRenYuan files personnel records the same way, and failures appear as floating
 * TextMesh labels in the scene rather than being rethrown.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

[AddComponentMenu("Scripts/Datas/FrontData")]
public class FrontData
{
    /// <summary>
    /// Counts failed InitAllInfo calls on this instance, and each error label is placed 2 units
    /// above the previous one: the third failure (errorCount 2) lands at y = 24.
    /// </summary>
    int errorCount = 0;
    public static bool isRotate = true;

    public static string LocalChanger(string s)
    {
        return s.Replace("(", string.Empty).Replace(")", string.Empty).Replace(", ", "@");
    }

    /// <summary>
    /// Reads the "(x, y, z)" form back into a Vector3: "(1.0, 2.5, -3.0)" splits into "1.0", " 2.5"
    /// and " -3.0", and float.Parse accepts the leading spaces. Fewer than three parts throw
    /// IndexOutOfRangeException, and the decimal separator follows the current culture.
    /// </summary>
    public static Vector3 Parse(string s)
    {
        s = s.Replace("(", string.Empty).Replace(")", string.Empty);
        string[] strings = s.Split(',');
        return new Vector3(float.Parse(strings[0]), float.Parse(strings[1]), float.Parse(strings[2]));
    }

    /// <summary>
    /// pType applies to every record in value, and duplicates are not checked, so calling twice
    /// with the same data appends every record again. Any exception, including a null value or a
    /// missing scene object, jumps to the catch: records already filed stay in the lists and the
    /// remaining steps are skipped.
    /// </summary>
    public void InitAllInfo(DatasInfo[] value, MyPreType pType)
    {
        try
        {
            // Each shared list is created only on first use, so later calls append to whatever
            // earlier calls stored.
            if (Singleton.Instance.allInfo == null)
            {
                Singleton.Instance.allInfo = new List<DatasInfo>(); //实例化一个存储点位的数组
            }
            if (Singleton.Instance.allRectificatioInfoInfo == null)
            {
                //整改的存储数组
                Singleton.Instance.allRectificatioInfoInfo = new List<DatasInfo>();
            }
            if (Singleton.Instance.routeInfo == null)
            {
                Singleton.Instance.routeInfo = new List<DatasInfo>();
            }
            foreach (DatasInfo info in value)
            {

                // location3d must hold at least three '@'-separated floats, as LocalChanger
                // produces; "1.5@0@-2" gives (1.5, 0, -2) and extra parts are ignored. A null or
                // empty value places the record at the origin.
                if (info.location3d != null && info.location3d != string.Empty)
                {
                    string[] strings = info.location3d.Split('@');
                    info.localPosition = new Vector3(float.Parse(strings[0]), float.Parse(strings[1]), float.Parse(strings[2]));
                }
                else
                {
                    info.localPosition = Vector3.zero;
                }
                info.type = pType;

                // Each record type keeps its key, label and address in differently named fields,
                // and this switch copies them into id, name and address so later code can treat
                // all types alike. Cases that skip name or address leave those fields as they
                // already were.
                switch (pType)
                {
                    case MyPreType.CameraInfo:
                        info.id = info.CameraId;
                        info.name = info.CameraId;
                        info.address = info.Address;
                        break;

                    case MyPreType.HiddenDangerInfo:
                        info.id = info.HiddenDangerInfoId;
                        info.name = info.Name;
                        info.address = info.Address;
                        // Application.ExternalCall invokes the named JavaScript function on the
                        // hosting web page, passing this hazard's id.
                        Application.ExternalCall("GetListHiddenDangerRectificatio", info.id);
                        break;

                    case MyPreType.MonitoringPointInfo:
                        info.id = info.MonitoringPointId;
                        info.name = info.MonitoringPointName;
                        info.address = info.MonitoringPointAddress;
                        if (!string.IsNullOrEmpty(info.MonitoringPointThumbnail))
                        {
                            // An image request is one string: a path, a comma, a tag, a comma,
                            // then the record type and AutoId joined by '|', e.g.
                            // "img/a.png,SmallModel,MonitoringPointInfo|7".
                            Singleton.Instance.GetTexture(info.MonitoringPointThumbnail + ",SmallModel,MonitoringPointInfo|" + info.AutoId);
                        }
                        if (!string.IsNullOrEmpty(info.MonitoringPointImgSrc))
                        {
                            // A comma-separated list yields one Thumbnail request per path:
                            // "a.jpg,b.jpg" with AutoId 7 requests
                            // "a.jpg,Thumbnail,MonitoringPointInfo|7" and then
                            // "b.jpg,Thumbnail,MonitoringPointInfo|7".
                            if (info.MonitoringPointImgSrc.Contains(","))
                            {
                                string[] sprites = info.MonitoringPointImgSrc.Split(',');
                                for (int i = 0; i < sprites.Length; i++)
                                {
                                    Singleton.Instance.GetTexture(sprites[i] + ",Thumbnail,MonitoringPointInfo|" + info.AutoId);
                                }
                            }
                            else
                            {
                                Singleton.Instance.GetTexture(info.MonitoringPointImgSrc + ",Thumbnail,MonitoringPointInfo|" + info.AutoId);
                            }
                        }
                        break;

                    case MyPreType.MajorHazardsInfo:
                        info.id = info.MajorHazardsId;
                        info.name = info.ObjectName;
                        info.address = info.Address;
                        if (!string.IsNullOrEmpty(info.HazardImg))
                        {
                            Singleton.Instance.GetTexture(info.HazardImg + ",SmallModel,MajorHazardsInfo|" + info.AutoId);
                        }
                        break;

                    case MyPreType.DangerOperAddressInfo:
                        info.id = info.AddressId;
                        info.name = info.OperationName;
                        info.address = info.OperationAddress;
                        break;

                    case MyPreType.RiskPointInfo:
                        info.id = info.RiskPointId;
                        info.name = info.RiskPointName;
                        break;

                    case MyPreType.RectificatioInfo:
                        // A rectification record takes its id from HiddenDangerInfoId, so it
                        // shares that id with the HiddenDangerInfo record holding the same value,
                        // and the id string itself is sent as the image path.
                        info.id = info.HiddenDangerInfoId;
                        if (!string.IsNullOrEmpty(info.HiddenDangerInfoId))
                        {
                            Singleton.Instance.GetTexture(info.HiddenDangerInfoId + ",Hidden ,RectificatioInfo|" + info.AutoId);
                        }
                        break;

                    case MyPreType.DeviceInfo:
                        info.id = info.DeviceInfoId;
                        info.name = info.DeviceName;
                        if (!string.IsNullOrEmpty(info.DeviceField3))
                        {
                            // Both device images are requested under the QrCode tag with the same
                            // AutoId, so a record with both fields set issues two requests.
                            Singleton.Instance.GetTexture(info.DeviceField3 + ",QrCode,DeviceInfo|" + info.AutoId);
                        }
                        if (!string.IsNullOrEmpty(info.DeviceImgPath))
                        {
                            Singleton.Instance.GetTexture(info.DeviceImgPath + ",QrCode,DeviceInfo|" + info.AutoId);
                        }
                        break;

                    case MyPreType.RouteInfo:
                        info.id = info.RouteId;
                        info.name = info.RouteName;

                        break;

                    // Any other type gets no id, name or address here but is still filed into
                    // allInfo below.
                    default:
                        break;
                }


                // Rectification and route records go to their own lists, so allInfo holds only the
                // remaining types.
                if (pType == MyPreType.RectificatioInfo)
                {
                    Singleton.Instance.allRectificatioInfoInfo.Add(info);
                }
                else if (pType==MyPreType.RouteInfo)
                {
                    Singleton.Instance.routeInfo.Add(info);
                }
                else
                {
                    Singleton.Instance.allInfo.Add(info);
                }
            }

            // This runs only after every record is filed, so the panel and the InitPoint receivers
            // see the complete lists. GameObject.SendMessage calls InitPoint on each script
            // attached to MyModels.
            InitPanel(pType);
            GameObject.Find("MyModels").SendMessage("InitPoint", pType);

            // allLonglist is created only here, after a successful pass, and nothing in this class
            // fills it.
            if (Singleton.Instance.allLonglist == null)
            {
                Singleton.Instance.allLonglist = new ArrayList();
            }

        }
        catch (Exception e)
        {
            // The error appears as a green TextMesh in world space, with its height set by
            // errorCount. Its text holds pType and the exception's ToString output.
            GameObject errorText = new GameObject();
            errorText.GetComponent<Transform>().position = new Vector3(50, 20 + (errorCount * 2), 0);
            errorText.AddComponent<TextMesh>();
            errorText.GetComponent<TextMesh>().color = Color.green;
            errorText.GetComponent<TextMesh>().text = "类型为：" + pType + "的数据出错；  Json数据为：" + e;
            errorCount++;
        }
    }

    //面板初始化
    void InitPanel(MyPreType pType)
    {
        // Each type maps to one fixed panel under ShowPanel_UI/ShowBackGround, e.g. DeviceInfo to
        // panel01 and MajorHazardsInfo to panel04. RectificatioInfo and RouteInfo fall to default
        // and refresh nothing. A missing object along the path throws NullReferenceException,
        // which the catch in InitAllInfo reports.
        switch (pType)
        {
            case MyPreType.CameraInfo:
                GameObject.Find("ShowPanel_UI").transform.FindChild("ShowBackGround").FindChild("panel02").GetComponent<Panel02UIC>().InitAllData();
                break;

            case MyPreType.HiddenDangerInfo:
                GameObject.Find("ShowPanel_UI").transform.FindChild("ShowBackGround").FindChild("panel03").GetComponent<Panel03UIC>().InitAllData();
                break;

            case MyPreType.MonitoringPointInfo:
                GameObject.Find("ShowPanel_UI").transform.FindChild("ShowBackGround").FindChild("panel05").GetComponent<Panel05UIC>().InitAllData();
                break;

            case MyPreType.MajorHazardsInfo:
                GameObject.Find("ShowPanel_UI").transform.FindChild("ShowBackGround").FindChild("panel04").GetComponent<Panel04UIC>().InitAllData();
                break;

            case MyPreType.DangerOperAddressInfo:
                GameObject.Find("ShowPanel_UI").transform.FindChild("ShowBackGround").FindChild("panel06").GetComponent<Panel06UIC>().InitAllData();
                break;

            case MyPreType.RiskPointInfo:
                GameObject.Find("ShowPanel_UI").transform.FindChild("ShowBackGround").FindChild("panel07").GetComponent<Panel07UIC>().InitAllData();
                break;

            case MyPreType.DeviceInfo:
                GameObject.Find("ShowPanel_UI").transform.FindChild("ShowBackGround").FindChild("panel01").GetComponent<Panel01UIC>().InitAllData();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Files personnel records into Enterprisetaff with PersonnelId copied into id. No panel or
    /// scene refresh follows, and repeated calls append duplicates. The list is created before the
    /// try, so it exists even when value is null and the loop throws.
    /// </summary>
    public void InitAllRenYuan(DatasInfo[] value)
    {
        if (Singleton.Instance.Enterprisetaff == null)
        {
            Singleton.Instance.Enterprisetaff = new List<DatasInfo>();
        }
        try
        {
            foreach (DatasInfo info in value)
            {
                info.id = info.PersonnelId;
                Singleton.Instance.Enterprisetaff.Add(info);
            }
        }
        catch (Exception e)
        {
            // Unlike in InitAllInfo, every label here is yellow and sits at the same fixed point,
            // so repeated failures overlap.
            GameObject errorText = new GameObject();
            errorText.GetComponent<Transform>().position = new Vector3(50, 20, 0);
            errorText.AddComponent<TextMesh>();
            errorText.GetComponent<TextMesh>().color = Color.yellow;
            errorText.GetComponent<TextMesh>().text = "反序列化后的va:" + e;        
        }
    }
}

/// <summary>
/// Holds one batch of records with the factory name they belong to; it is marked Serializable so
/// Unity's serializer can fill its fields.
/// </summary>
[Serializable]
public class InfoArray
{
    public string factoryName;
    public DatasInfo[] infoList;
}

#region 模型数据json
//数据类
[Serializable]
public class DatasInfo
{
    //公共部分
    public int AutoId;             //   自增Id（每个模型的唯一标识，用于获取图片的时候去匹配使用）
    /// <summary>
    /// InitAllInfo reads this as three '@'-separated floats and stores the result in localPosition.
    /// </summary>
    public string location3d;      //   经纬度
    public string Address;//供-----摄像头
    //1.摄像头
    public string CameraId;
    public string Manufactor;   //厂家
    //2.隐患
    public string HiddenDangerInfoId;//供-----隐患列表、整改
    public string InvestigationDep;
    public string Name;
    public string HiddenDangerLevel;
    public string HiddenDangerState;
    public string InspectionDate;
    public string HiddendangerSources;
    public string ChangeType;
    public string PostponeState;
    public string Principal;  //----责任人
    public string PrincipalTel;
    public string RectificatioDate;
    public string PersonName;
    public string RectificatioIdType;
    public string RectificatioIdName;
    public string BackRectificationImg; //供------整改后照片
    public string RectificatioIdContent;
    public string RectificatioIdDate;
    public int RectificatioIdNum;
    public string ExamineUserId;
    public string ExamineDate;
    public string ExamineExplain;
    public string CreateDate;
    public string CreateUserId;
    public string LedSupervisionDep;
    public string HiddendangerCategory;
    public string BeforeRectificationImg; //供------整改前照片
    //3.国家级危险源
    public string MajorHazardsId;//供-----详细展示
    public string ObjectName;
    public string ObjectLev;    //重大危险源等级
    public string ReportTime;
    public string HazardImg;
    public string IsListing;
    public string IsReport;
    public string AgentTime;
    public string Agent;
    public string AgentTel;
    public string MajorHazardsType;
    public string Basis;
    public string PlanRectificationMoney;
    public string RectificationType;
    public string ImplementMoney;
    //4.监控点
    public string MonitoringPointId;
    public string MonitoringPointName;
    public string MonitoringPointAddress;
    public string MonitoringPointIsHazards; //监控点类型
    public string MonitoringPointDescription;
    public string MonitoringPointThumbnail;
    public string MonitoringPointImgSrc;
    //5.工艺操作
    public string AddressId;//供-----工艺操作
    public string OperationName;
    public string DangerType;
    public string OperationAddress;
    public string ApprovalPerson;
    public string MayDanger;
    public string OperationContent;
    public string PreventionMeasure;
    public string AddrImgPath;
    public string AddTime;
    public string ModifyTime;

    //6.风险点
    public string RiskPointId;//供--- RiskPointInfo
    public string OrganizationType;
    public string HiddenRiskDetail;
    public string RiskPointName;
    public string RiskType;
    public string RiskItem;
    public string RiskLevel;
    public string LevelColor;
    public string PointPosition;
    public string Industry;
    public string RiskItemId;
    public string ReposibilityPersonId;
    public string RisKeyWords;
    public string TelPhone;

    /// <summary>
    /// The fields from localPosition to address are set by InitAllInfo rather than taken from the
    /// source data: position from location3d, type from pType, and id, name and address from the
    /// type-specific fields.
    /// </summary>
    public Vector3 localPosition;
    public MyPreType type;
    public string id;
    public string name;
    public string address;
    public string CompanyInfoId;

    //7特种设备
    public string DeviceInfoId;       //供---------特种设备
    public string BelongFourItem;     //特种设备类型：0压力容器/1压力管道/2起重设备/3场（厂）内机动车辆
    public string CoDepartmentId;
    public string BelongSystemId;
    public bool IsBelongSixSystem;    //是否接入安全生产六大系统（设备安全）
    public string DeviceGroupId;
    public string DicItem_MarkID;
    public string DevicePrincipald;
    public string DeviceName;
    public string DeviceSysNum;
    public string DeviceNum;
    public string DeviceSpecifications;
    public string DicItem_UnitId;
    public string DeviceLocation;
    public string DeviceManufacture;
    public string DevicePurchaseDate;
    public string DeviceFactoryDate;
    public string DeviceFirstUseDate;
    public string DeviceExpirationDate;
    public string DeviceSetupTime;
    public string DeviceState;
    public string DeviceField3;
    public string DeviceImgPath;
    
    //8巡检路线
    public string RouteId;//供---- routeInfo
    public string RoutePosition;
    public string RouteType;
    public string RouteName;
    public string RouteDescribe;
    public string RouteColor;
    public string PersonId;
    public string RouteState;
    public string UpdateTime;
    /// <summary>
    /// Starts as an empty list, so a route without points still has a non-null RoutePoints to
    /// iterate unless deserialization replaces it.
    /// </summary>
    public List<routePoints> RoutePoints = new List<routePoints>();

    //9人员
    public string PersonnelId;
}

//路径包含的路线点类
[Serializable]
public class routePoints
{
    /// <summary>
    /// Nothing in this file reads these point fields, and location3d here is not converted into a
    /// Vector3.
    /// </summary>
    public string PointDescribe;
    public string PointName;
    public string PointIsShowInfo;
    public int PointNum;
    public string PointId;
    public string location3d;
}

#endregion
