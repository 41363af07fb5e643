using System;
using UnityEngine;

/// <summary>
/// 路线的属性类
/// </summary>
[Serializable]
public class PathInfo {
    public string RouteState;//is_show_route==1说明该路线是展示，那么该路线的连接（路径）将会显示到这个地图上，并且该路线的出现的点都会显示
    /**************  2016.8.13 备注  *************/
    /** RouteState:　用于判断是否展示该条路线！如果警用，就取消展示该条路线！  **/

    public string RoutePosition;//出现位置
    /**************  2016.8.13 备注  *************/
    /** RoutePosition:  用于判断线路位置的展示，如果为0则是井下线路，反之是井上线路！ **/

    public string RouteType;//线路类型1 "人员通勤" 2 "核心区域"  3 "重要区域"
    public string RouteName;
    public string RouteDescribe;
    public string RouteColor;//线路颜色
    public string PersonId;
    /**************  2016.8.13 备注 *************/
    /**  PersonId用于匹配路线点id，用路线点ID来查询路线点的坐标，从而得到路线坐标列表！  **/
    public string RoutePointsJson;
    /*************  2016.8.13 备注  *************/
    /** RoutePointsJson:  是路线上对应的路线点的JSON数据，是BDJSON数据！ **/
}

[Serializable]
public class RoutePoints {
    public string PointName;
    public string PointDescribe;
    public string PointNum;
    public string location3d;           //坐标！
    public string PointIsShowInfo;
}

[Serializable]
public class Allpath {
    public RoutePoints[] RoutePoints;
}
