/*
 * Passes data from the hosting web page into the scene. Start calls the page function
 * GetCompanyName through Application.ExternalCall. The private methods below that each take one
 * string forward it: most of them check for empty input and call AnalyticalJSON with a MyPreType
 * tag, which deserializes into InfoArray and passes infoList to the shared FrontData. The company
 * name goes through AnalyticalJSONTwo and personnel through AnalyticalJSONThree. LoadTxt is a
 * coroutine that fetches the same data sets one after another from fixed test URLs and wraps each
 * reply first. Parse failures are shown as TextMesh objects placed in the scene.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// unity外部调用的方法及方法的回调接收方法！
/// </summary>
public class ReceiveMessages : MonoBehaviour {
    /// <summary>
    /// Counts AnalyticalJSON calls of every type and spaces error text at y = num * 10; a failure
    /// on the third call lands at (50, 30, 0).
    /// </summary>
    private int num = 0;
    /// <summary>
    /// One FrontData receives every data set, so all types are collected in the same object.
    /// </summary>
    private FrontData frontData = new FrontData();          //实例化FrontData!

    void Start() {
        Init();
    }

    private void Init() {
        //unity调用页面的方法（获取企业名称）
        Application.ExternalCall("GetCompanyName", "7");
    }

    /// <summary>
    /// 获取域名！
    /// </summary>
    /// <param name="recv">域名！</param>
    private void GetUrlHost(string recv) {
        // Stores the host string on the Singleton for other code to read.
        Singleton.Instance.GetUrl = recv;
    }

    #region 外部调用单机的方法
    /// <summary>
    /// 单机下测试数据地图数据加载！
    /// </summary>
    IEnumerator LoadTxt() {
        #region 地图数据加载
        // Each request yields until it finishes, so the requests run strictly in sequence; a
        // failed one is logged and skipped, and the next still runs.
        WWW www = new WWW("http://203.0.113.34:208/U3D/U3DHandler.ashx?method=GetListCamera&companyInfoId=00000000-0000-0000-0000-000000000000");
        yield return www;
        if (www.error != null) {
            Debug.Log("摄像头错误为：" + www.error);
        }
        else {
            //txt文本以流的形式读取！
            string json = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
            /********************  改变固定格式  ************************/
            string jsonStr2 = "{\"infoList\":" + json;
            // JsonUtility cannot read a top-level array, so the server's bare array is wrapped as
            // {"infoList":[...]} to match InfoArray.infoList.
            jsonStr2 += "}";
            AnalyticalJSON(jsonStr2, MyPreType.CameraInfo);
        }

        www = new WWW("http://203.0.113.34:208/U3D/U3DHandler.ashx?method=GetListHiddenDangerInfo&companyInfoId=00000000-0000-0000-0000-000000000000");
        yield return www;
        if (www.error != null) {
            Debug.Log("隐患点错误为：" + www.error);
        }
        else {
            //txt文本以流的形式读取！
            string json = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
            /********************  改变固定格式  ************************/
            string jsonStr2 = "{\"infoList\":" + json;
            jsonStr2 += "}";
            AnalyticalJSON(jsonStr2, MyPreType.HiddenDangerInfo);
        }

        www = new WWW("http://203.0.113.34:208/U3D/U3DHandler.ashx?method=GetListMajorHazards&companyInfoId=00000000-0000-0000-0000-000000000000");
        yield return www;
        if (www.error != null) {
            Debug.Log("危险源错误为：" + www.error);
        }
        else {
            //txt文本以流的形式读取！
            string json = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
            /********************  改变固定格式  ************************/
            string jsonStr2 = "{\"infoList\":" + json;
            jsonStr2 += "}";
            AnalyticalJSON(jsonStr2, MyPreType.MajorHazardsInfo);
        }

        www = new WWW("http://203.0.113.34:208/U3D/U3DHandler.ashx?method=GetListMonitoringPoint&companyInfoId=00000000-0000-0000-0000-000000000000");
        yield return www;
        if (www.error != null) {
            Debug.Log("检测点错误为：" + www.error);
        }
        else {
            //txt文本以流的形式读取！
            string json = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
            /********************  改变固定格式  ************************/
            string jsonStr2 = "{\"infoList\":" + json;
            jsonStr2 += "}";
            AnalyticalJSON(jsonStr2, MyPreType.MonitoringPointInfo);
        }

        www = new WWW("http://203.0.113.34:208/U3D/U3DHandler.ashx?method=GetListRiskPoint&companyInfoId=00000000-0000-0000-0000-000000000000");
        yield return www;
        if (www.error != null) {
            Debug.Log("风险点错误为：" + www.error);
        }
        else {
            //txt文本以流的形式读取！
            string json = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
            /********************  改变固定格式  ************************/
            string jsonStr2 = "{\"infoList\":" + json;
            jsonStr2 += "}";
            AnalyticalJSON(jsonStr2, MyPreType.RiskPointInfo);
        }

        www = new WWW("http://203.0.113.34:208/U3D/U3DHandler.ashx?method=GetListDangerOperAddress&companyInfoId=00000000-0000-0000-0000-000000000000");
        yield return www;
        if (www.error != null) {
            Debug.Log("危险作业错误为：" + www.error);
        }
        else {
            //txt文本以流的形式读取！
            string json = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
            /********************  改变固定格式  ************************/
            string jsonStr2 = "{\"infoList\":" + json;
            jsonStr2 += "}";
            AnalyticalJSON(jsonStr2, MyPreType.DangerOperAddressInfo);
        }

        // This request is keyed by a hidden-danger id, not by a company id like the others.
        www = new WWW("http://203.0.113.34:208/U3D/U3DHandler.ashx?method=GetListHiddenDangerRectificatio&HiddenId=00000000-0000-0000-0000-000000000001");
        yield return www;
        if (www.error != null) {
            Debug.Log("隐患整改错误为：" + www.error);
        }
        else {
            //txt文本以流的形式读取！
            string json = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
            /********************  改变固定格式  ************************/
            string jsonStr2 = "{\"infoList\":" + json;
            jsonStr2 += "}";
            AnalyticalJSON(jsonStr2, MyPreType.RectificatioInfo);
        }

        www = new WWW("http://203.0.113.34:308/U3D/U3DHandler.ashx?method=GetListDeviceInfo&companyInfoId=000000000000");
        yield return www;
        if (www.error != null) {
            Debug.Log("设备点错误为：" + www.error);
        }
        else {
            //txt文本以流的形式读取！
            string json = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
            /********************  改变固定格式  ************************/
            string jsonStr2 = "{\"infoList\":" + json;
            jsonStr2 += "}";
            AnalyticalJSON(jsonStr2, MyPreType.DeviceInfo);
        }

        www = new WWW("http://203.0.113.34:308/U3D/U3DHandler.ashx?method=GetListRoute&companyInfoId=000000000000&RouteStates=1");
        yield return www;
        if (www.error != null) {
            Debug.Log("路线的错误为：" + www.error);
        }
        else {
            //txt文本以流的形式读取！
            string json = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
            /********************  改变固定格式  ************************/
            string jsonStr2 = "{\"infoList\":" + json;
            jsonStr2 += "}";
            AnalyticalJSON(jsonStr2, MyPreType.RouteInfo);
        }

        www = new WWW("http://203.0.113.34:308/U3D/U3DHandler.ashx?method=GetListCompanyPersonnelInfo&companyInfoId=000000000000");
        yield return www;
        if (www.error != null) {
            Debug.Log("企业人员错误为：" + www.error);
        }
        else {
            //txt文本以流的形式读取！
            string json = System.Text.Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
            /********************  改变固定格式  ************************/
            string jsonStr2 = "{\"infoList\":" + json;
            jsonStr2 += "}";
            // Personnel data has no MyPreType tag and goes to its own converter.
            AnalyticalJSONThree(jsonStr2);
        }
        #endregion

        StopCoroutine("LoadTxt");
    }
    #endregion

    #region 外部调用的方法回调
    /// <summary>
    /// 加载所有摄像头数据！
    /// </summary>
    private void AllVideoInfo(string json) {
        // Null or empty input is dropped without any message.
        if (!string.IsNullOrEmpty(json)) {
            // Unlike LoadTxt, nothing is wrapped here, so the caller must already send an object
            // with an infoList field.
            AnalyticalJSON(json, MyPreType.CameraInfo);
        }
    }

    /// <summary>
    /// 加载所有的隐患点数据！
    /// </summary>
    /// <param name="json"></param>
    private void AllHiddenInfo(string json) {
        if (!string.IsNullOrEmpty(json)) {
            AnalyticalJSON(json, MyPreType.HiddenDangerInfo);
        }
    }

    /// <summary>
    /// 加载所有的危险源数据！
    /// </summary>
    /// <param name="json"></param>
    private void AllDangerInfo(string json) {
        if (!string.IsNullOrEmpty(json)) {
            AnalyticalJSON(json, MyPreType.MajorHazardsInfo);
        }
    }

    /// <summary>
    /// 加载所有的检测数据！
    /// </summary>
    /// <param name="json"></param>
    private void AllMonitorInfo(string json) {
        if (!string.IsNullOrEmpty(json)) {
            AnalyticalJSON(json, MyPreType.MonitoringPointInfo);
        }
    }

    /// <summary>
    /// 加载所有的危险作业数据！
    /// </summary>
    /// <param name="json"></param>
    private void AllDangerWorkInfo(string json) {
        if (!string.IsNullOrEmpty(json)) {
            AnalyticalJSON(json, MyPreType.DangerOperAddressInfo);
        }
    }

    /// <summary>
    /// 加载所有的风险点数据！
    /// </summary>
    /// <param name="json"></param>
    private void AllRiskInfo(string json) {
        if (!string.IsNullOrEmpty(json)) {
            AnalyticalJSON(json, MyPreType.RiskPointInfo);
        }
    }

    //加载所有的隐患整改数据！
    private void AllHiddenDangerRectificatio(string json) {
        if (!string.IsNullOrEmpty(json)) {
            AnalyticalJSON(json, MyPreType.RectificatioInfo);
        }
    }

    /// <summary>
    /// 加载所有的设备数据！
    /// </summary>
    /// <param name="json"></param>
    private void AllDeviceInfo(string json) {
        if (!string.IsNullOrEmpty(json)) {
            AnalyticalJSON(json, MyPreType.DeviceInfo);
        }
    }

    /// <summary>
    /// 加载企业数据！
    /// </summary>
    /// <param name="json"></param>
    private void GetFactoryName(string json) {
        if (!string.IsNullOrEmpty(json)) {
            AnalyticalJSONTwo(json);
        }
    }

    /// <summary>
    /// 加载所有的路线数据！
    /// </summary>
    /// <param name="json"></param>
    private void AllRouteInfo(string json) {
        if (!string.IsNullOrEmpty(json)) {
            AnalyticalJSON(json, MyPreType.RouteInfo);
        }
        // The route panel is refreshed even when the JSON was empty; if the component is missing
        // it is added first and then initialised.
        if (LeftBtnManager.Instance.RouteManager.GetComponent<PathPanel>()) {
            LeftBtnManager.Instance.RouteManager.GetComponent<PathPanel>().initAllData();
        }
        else {
            LeftBtnManager.Instance.RouteManager.AddComponent<PathPanel>().initAllData();
        }

        // The left button group is shown again except while the state is "删除".
        if (!LeftBtnManager.Instance.StateJudge.Equals("删除")) {
            LeftBtnManager.Instance.SwitchLeftBtn_UIGroud(true);
        }
    }

    /// <summary>
    /// 加载所有线路数据！
    /// </summary>
    /// <param name="result"></param>
    private void GetInfoRoute(string result) {
    }

    /// <summary>
    /// 加载所有线路点数据！
    /// </summary>
    /// <param name="json"></param>
    private void GetListRoutePoints(string json) {
        if (!string.IsNullOrEmpty(json)) {
            // Route points share the RouteInfo tag with AllRouteInfo but skip its panel refresh.
            AnalyticalJSON(json, MyPreType.RouteInfo);  // 注释路线点数据（路线点的数据，与车间的数据不是同一个模块！逻辑不一样！）
        }
    }

    /// <summary>
    /// 加载企业人员数据！
    /// </summary>
    /// <param name="json"></param>
    private void AllCompanyPersonnelInfo(string json) {
        // Unlike the other callbacks, this one passes the string on without an empty check.
        AnalyticalJSONThree(json);
    }

    /// <summary>
    /// 新增线路！(添加路线)
    /// </summary>
    private void AddRoute(string result) {
        // Add, delete and edit results are only shown as tip text and do not reload any data.
        LeftBtnManager.Instance.theShowTips(result);
    }
    /// <summary>
    /// 删除线路！
    /// </summary>
    private void DelRoute(string result) {
        LeftBtnManager.Instance.theShowTips(result);
    }

    /// <summary>
    /// 修改线路！
    /// </summary>
    /// <param name="result"></param>
    private void EditRoute(string result) {
        LeftBtnManager.Instance.theShowTips(result);
    }
    #endregion

    #region 数据转换
    /// <summary>
    /// JSON反序列化转换
    /// </summary>
    /// <param name="json">传递过来的json数据字符串</param>
    /// <param name="pType">标记转换的类型（可应用于数据区分！）</param>
    private void AnalyticalJSON(string json, MyPreType pType) {
        // Incremented before parsing, so every call, whether it succeeds or fails, gets its own
        // number and its own row of error text.
        num++;
        try {
            //实例化Info类的json数据转换！
            InfoArray infoList = JsonUtility.FromJson<InfoArray>(json);
            // The nested try tells a FrontData failure (blue text) apart from a deserialization
            // failure (red text).
            try {
                //所有设备数据的初始化！
                frontData.InitAllInfo(infoList.infoList, pType);

            }
            catch (Exception e) {
                GameObject text = new GameObject();
                // Every GameObject has a Transform, so this sets the new object's position
                // directly.
                text.GetComponent<Transform>().position = new Vector3(50, num * 10, 0);
                text.AddComponent<TextMesh>();
                text.GetComponent<TextMesh>().color = Color.blue;
                // The message includes the type tag and call number so the failing data set can be
                // identified.
                text.GetComponent<TextMesh>().text = "FrontData.InitVideoInfo出错:---" + e + "    " + pType + "类型的数据出错：数据为第" + num + "条";
            }
        }
        catch (Exception e) {
            GameObject text = new GameObject();
            text.GetComponent<Transform>().position = new Vector3(50, num * 10, 0);
            text.AddComponent<TextMesh>();
            text.GetComponent<TextMesh>().color = Color.red;
            text.GetComponent<TextMesh>().text = "json反序列化出错" + e;
            // A red message also includes the raw JSON that failed to parse.
            text.GetComponent<TextMesh>().text += "获取的json数据为：" + json + "   " + pType + "类型的数据出错：数据为第" + num + "条";
        }
    }

    /// <summary>
    /// JSON转换
    /// </summary>
    private void AnalyticalJSONTwo(string json) {
        try {
            InfoArray infoList = JsonUtility.FromJson<InfoArray>(json);
            // A missing or empty factoryName falls back to the label "企业名称".
            if (!string.IsNullOrEmpty(infoList.factoryName)) {
                UpBannerManager.Instance.facName.text = infoList.factoryName;
            }
            else {
                UpBannerManager.Instance.facName.text = "企业名称";
            }
        }
        catch (Exception e) {
            GameObject text = new GameObject();
            // The position is fixed, so repeated failures here write their text in the same place.
            text.GetComponent<Transform>().position = new Vector3(50, 10, 0);
            text.AddComponent<TextMesh>();
            text.GetComponent<TextMesh>().color = Color.red;
            text.GetComponent<TextMesh>().text = "json反序列化出错" + e;
        }
    }

    /// <summary>
    /// 企业人员数据转换！
    /// </summary>
    /// <param name="json"></param>
    private void AnalyticalJSONThree(string json) {
        try {
            //实例化Info类的json数据转换！
            InfoArray infoList = JsonUtility.FromJson<InfoArray>(json);
            // The inner catch is for FrontData personnel setup errors, which are shown in blue.
            try {
                //所有人员数据的初始化！
                frontData.InitAllRenYuan(infoList.infoList);
            }
            catch (Exception e) {
                GameObject text = new GameObject();
                // num is read but not incremented here, so this text shares a row with the latest
                // AnalyticalJSON call.
                text.GetComponent<Transform>().position = new Vector3(50, num * 10, 0);
                text.AddComponent<TextMesh>();
                text.GetComponent<TextMesh>().color = Color.blue;
                text.GetComponent<TextMesh>().text = "FrontData.InitVideoInfo出错:---" + e;
            }
        }
        catch (Exception) {
            GameObject text = new GameObject();
            text.GetComponent<Transform>().position = new Vector3(50, 10, 0);
            text.AddComponent<TextMesh>();
            text.GetComponent<TextMesh>().color = Color.red;
            // The red text shows only the raw JSON, without the exception message.
            text.GetComponent<TextMesh>().text = "获取的json数据为：" + json + "   ";
        }
    }
    #endregion

}
