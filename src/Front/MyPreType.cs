/// <summary>
/// 数据类型（名称用于模型名、图片名和与前端的约定，不能改）
/// </summary>
public enum MyPreType
{
    CameraInfo = 1,             //摄像头
    HiddenDangerInfo = 2,       //隐患点
    MajorHazardsInfo = 3,       //危险源
    MonitoringPointInfo = 4,    //监测点
    DangerOperAddressInfo = 5,  //危险作业
    RiskPointInfo = 6,          //风险点
    RectificatioInfo = 7,       //隐患整改
    DeviceInfo = 8,             //设备点
    RouteInfo = 9               //路线
}
