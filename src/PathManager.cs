/*
 * Drives route editing and the guided walk along a route. While Add_point is set, Update runs
 * ZhiDing, where a double-click on layer 12 adds a route node and redraws the line. Once a walking
 * object is assigned to people, Update also runs ShowPath to blink the arrows of the current
 * segment and ZiDongXunLu to move the object along DownPathLine, which DrowLineClass.SaveDwonRoute
 * fills. ShanChu removes the node at iNames and renumbers the rest. OutPatrol ends the walk and
 * restores the interface. Nodes live in Singleton.Instance.CurrentLineNode and arrow groups in
 * Singleton.Instance.TextureNode, shared with DrowLineClass and Observer.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PathManager:MonoBehaviour
{
    private static PathManager instance;
    public static PathManager Instance
    {
        get
        {
            return instance;
        }
    }
    DoTweenClass doTweenClass;

    public NavMeshPath navMeshPath;
    public LineRenderer lineRenderer;
    public DrowLineClass drowLineClass;
    CreateObject createObject;
    /// <summary>
    /// One-based number of the current arrow group. ShowPath blinks group reachedPoints - 1 and
    /// does nothing while this is 0.
    /// </summary>
    public int reachedPoints;
    public float DownholeWaypoints;
    public float upHoleWaypoints;
    /// <summary>
    /// Total length of the DownPathLine legs already completed.
    /// </summary>
    public float walkedDistance;
    public float LineWidth;
    /// <summary>
    /// Index in DownPathLine of the point people is heading to. SetInfo resets it to 1 because
    /// index 0 is the starting point.
    /// </summary>
    public int iPoint;
    float fTimer;
    public GameObject people;
    /// <summary>
    /// Index of the node that ShanChu removes.
    /// </summary>
    public int iNames;
    Ray ray;
    RaycastHit Hit;
    /// <summary>
    /// Allows ZhiDing to place one point; it is cleared once a point is added.
    /// </summary>
    public bool Add_point;
    float lastClickTime;
    public Color RouterColors;
    /// <summary>
    /// Flat list of walk points, filled by SaveDwonRoute and cleared in OutPatrol.
    /// </summary>
    public List<Vector3> DownPathLine;
    public string judgeUpDown;
    public Transform Parents;
    Vector3 Dir;
    /// <summary>
    /// Switches between 1 and -1 to swap which alternate arrows are bright.
    /// </summary>
    int blinkPhase = 1;
    /// <summary>
    /// Reused label buffer, emptied right after each use.
    /// </summary>
    public StringBuilder stringBuilder = new StringBuilder();
    private void Awake()
    {
        // Only the first instance registers itself; any later one leaves Instance unchanged.
        if (instance == null)
            instance = this;

        DownholeWaypoints = 15f;
        upHoleWaypoints = 3f;
        LineWidth = 0.8f;
        doTweenClass = new DoTweenClass();
    }
    void Start()
    {
        SetInfo();
        // Observer.Start and OutPatrol read Parents, so this Start must run before them.
        Parents = GameObject.Find("PrefabsObjects").transform;
        RouterColors = Color.white;
        lastClickTime = Time.time;
        DownPathLine = new List<Vector3>();
        navMeshPath = new NavMeshPath();
        drowLineClass = new DrowLineClass();
        createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
    }
    public void SetInfo()
    {
        reachedPoints = 0;
        walkedDistance = 0f;
        iPoint = 1;
    }
    void Update()
    {
        // Both walk steps run only while people is assigned.
        if (people != null)
        {
            ShowPath();
            ZiDongXunLu();
        }
        if (Add_point)
        {
            ZhiDing();
        }
    }
    /// <summary>
    /// 定点方法
    /// </summary>
    private void ZhiDing()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A click counts only if it comes no more than 0.3 seconds after the previous click.
            // lastClickTime is updated on every click, hit or miss, so this detects a
            // double-click.
            if (Time.time - lastClickTime <= 0.3f)
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out Hit))
                {

                    if (Hit.collider.gameObject.layer == 12)
                    {
                        // The label is the opposite of the displayed name: "井上" when the name
                        // reads "井   下", and "井下" otherwise.
                        stringBuilder.AppendFormat(
                            RightUpManager.Instance.CoalMine_Name.text.Equals("井   下") ? "井上" : "井下");
                        // The count taken before adding is the zero-based index of the new node.
                        GameObject gameobject = createObject.CreateRoutePoint(Hit.point, stringBuilder.ToString(), Singleton.Instance.CurrentLineNode.Count.ToString());
                        stringBuilder.Remove(0, stringBuilder.Length);
                        #region 关闭 目标
                        
                        /// 添加眼睛脚本
                        if (Singleton.Instance.CurrentLineNode.Count == 0 && !gameobject.GetComponent<CloseLuMian>())
                        {
                            gameobject.AddComponent<CloseLuMian>().CloseLumian();
                        }
                        #endregion

                        Singleton.Instance.CurrentLineNode.Add(gameobject);
                        LeftBtnManager.Instance.SwitchLeftDownBtn_UIGroud(false);

                        LeftBtnManager.Instance.SwitchPoint_ShowGroud(true);
                        // Vector3.ToString has its parentheses stripped, so the panel receives "x,
                        // y, z".
                        PathPointManager.Instance.InitPanelInfo(string.Empty, Singleton.Instance.CurrentLineNode.Count.ToString(), gameobject.transform.position.ToString().Replace("(", string.Empty).Replace(")", string.Empty), string.Empty, "false");


                        #region 控制巡路点上的脚本
                        // Drag and DoubleButton are taken off the previous node and added to the
                        // new one, so only the newest node keeps them.
                        if (Singleton.Instance.CurrentLineNode.Count > 1 && Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 2].GetComponent<Drag>())
                        {
                            GameObject.Destroy(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 2].GetComponent<Drag>());
                        }
                        if (Singleton.Instance.CurrentLineNode.Count > 1 && Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 2].GetComponent<DoubleButton>())
                        {
                            GameObject.Destroy(Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 2].GetComponent<DoubleButton>());
                        }
                        if (!gameobject.GetComponent<Drag>())
                        {
                            gameobject.AddComponent<Drag>();
                        }
                        if (!gameobject.GetComponent<DoubleButton>())
                        {
                            gameobject.AddComponent<DoubleButton>();
                        }
                        #endregion
                        if (Singleton.Instance.CurrentLineNode.Count > 1)
                        {
                            // The previous node now has an outgoing segment, so its line is shown.
                            if (Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 2].GetComponent<LineRenderer>().enabled == false)
                            {
                                Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 2].GetComponent<LineRenderer>().enabled = true;
                            }
                        }
                        gameobject.transform.FindChild("Plane").localPosition = new Vector3(gameobject.transform.FindChild("Plane").localPosition.x, 0.1f, gameobject.transform.FindChild("Plane").localPosition.z);
                        Singleton.Instance.Flash(gameobject,3);
                        Add_point = false;
                        // Passing the node count as iNames makes every segment forward.
                        drowLineClass.DrowLine(LineWidth, RouterColors, Singleton.Instance.CurrentLineNode.Count);

                    }
                }
            }
            lastClickTime = Time.time;

        }
    }
    /// <summary>
    /// 删除路线设计点
    /// </summary>
    public void ShanChu()
    {
        // Running name given to each remaining node in order.
        int Num = 0;
        for (int i = 0; i < Singleton.Instance.CurrentLineNode.Count; i++)
        {
            if (i == iNames)
            {
                // Destroy takes effect at the end of the frame, so the object can still be found
                // and removed from the list.
                GameObject.Destroy(Singleton.Instance.CurrentLineNode[i]);
                Singleton.Instance.CurrentLineNode.Remove(Singleton.Instance.CurrentLineNode[i]);
                LeftBtnManager.Instance.routePoint.Remove(LeftBtnManager.Instance.routePoint[i]);

                // After the removal, the following node has moved into slot i and is renamed in
                // this same iteration. Example: nodes A, B, C, D with iNames 1 end as A "0", C
                // "1", D "2", with PointNum "1", "2", "3".
                if (i < Singleton.Instance.CurrentLineNode.Count)
                {
                    Singleton.Instance.CurrentLineNode[i].name = Num.ToString();
                    LeftBtnManager.Instance.routePoint[i].PointNum = (Num + 1).ToString();

                    Num += 1;
                }

                if (Singleton.Instance.CurrentLineNode.Count > 0)
                {
                    // The new tail has no outgoing segment, so its line is hidden.
                    Singleton.Instance.CurrentLineNode[Singleton.Instance.CurrentLineNode.Count - 1].GetComponent<LineRenderer>().enabled = false;
                }
            }
            else
            {
                Singleton.Instance.CurrentLineNode[i].name = Num.ToString();
                LeftBtnManager.Instance.routePoint[i].PointNum = (Num + 1).ToString();
                Num += 1;
            }
        }
    }
    /// <summary>
    /// 自动巡路
    /// </summary>
    public void ZiDongXunLu()
    {

        if (Singleton.Instance.CurrentLineNode != null)
        {
            if (Singleton.Instance.CurrentLineNode.Count > 1)
            {
                if (DownPathLine.Count > 1)
                {
                    // MoveTowards lands exactly on its target, so an exact zero distance detects
                    // arrival. Advancing stops at the last index, which keeps DownPathLine[iPoint]
                    // valid.
                    if (iPoint < (DownPathLine.Count - 1) && people != null && Vector3.Distance(people.transform.position, DownPathLine[iPoint]) == 0)
                    {


                        if (iPoint > 0)
                        {
                            // On arrival people sits on DownPathLine[iPoint], so this adds the
                            // full leg length; a leg from (0,0,0) to (3,0,4) adds 5.
                            walkedDistance += Vector3.Distance(DownPathLine[iPoint - 1], people.transform.position);
                        }
                        iPoint += 1;
                    }
                    // Reported progress is the completed legs plus the distance covered so far on
                    // the current one.
                    LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetVisitatorialLength(walkedDistance + Vector3.Distance(DownPathLine[iPoint - 1], people.transform.position));
                }
            }
        }
        if (iPoint < DownPathLine.Count)
        {
            // CurrentSpeed is a distance per frame and is not scaled by Time.deltaTime; a speed of
            // zero stops the figure.
            people.transform.position = Vector3.MoveTowards(people.transform.position, DownPathLine[iPoint], Detectioner.Instance.CurrentSpeed);

            if (people.transform.FindChild("gongren1") != null)
            {
                // The direction is flattened so the figure only turns around the vertical axis.
                Dir = (DownPathLine[iPoint] - people.transform.position);
                Dir.y = 0;
               
                // The maximum turn per frame is twice the speed in radians, and the maximum change
                // in length is the speed itself.
                people.transform.rotation = Quaternion.LookRotation(Vector3.RotateTowards(people.transform.forward, Dir, Detectioner.Instance.CurrentSpeed*2, Detectioner.Instance.CurrentSpeed));
            }
        }




    }
    /// <summary>
    /// 退出巡检
    /// </summary>
    public void OutPatrol()
    {
        // TempSpeed is zeroed as well, so a later Closepanel restores zero rather than the old
        // speed.
        Detectioner.Instance.CurrentSpeed = 0;
        Detectioner.Instance.TempSpeed = 0;
        Detectioner.Instance.SpeedMind.GetComponent<UIButton>().normalSprite = "暂停";
        // Resets reachedPoints, walkedDistance and iPoint for the next walk.
        SetInfo();
        CameraStateManager.Instance.ChangeState<CameraStateIdle>();
        GameObject.Destroy(people);
        DownPathLine.Clear();
        LeftBtnManager.Instance.Clean();
        LeftBtnManager.Instance.CameraTog.SetActive(false);
        LeftBtnManager.Instance.routePoint.Clear();

        LeftBtnManager.Instance.StateJudge = string.Empty;

        Singleton.Instance.iPlaneCount = 0;
        Camera.main.GetComponent<CameraStateOperate>().AlterMode("井上");

        RightDownManager.Instance.MiniMapParent.SetActive(false);
        if (RightUpManager.Instance.CoalMine_Name.text.Equals("井   下"))
            LeftBtnManager.Instance.cloneLogoUP.SetActive(true);
        else
            LeftBtnManager.Instance.cloneLogoDOWN.SetActive(true);

        Camera.main.cullingMask = 7959;

        CenterPopupManager.Instance.SwitchPathEnding(false);
        CenterPopupManager.Instance.SwitchDetectioner(false);

        LeftBtnManager.Instance.SwitchLeftBtn_UIGroud(true);
        UpBannerManager.Instance.SwitchUpBtnPanel(true);
        RightUpManager.Instance.SwitchRightUpPanel(true);
        if (Singleton.Instance.Model.Equals("02"))
        {
            RightBtnManager.Instance.SwitchRightBtnPanel(true);
        }

        LeftDownManager.Instance.SwitchLeftDown(false);

        Singleton.Instance.ReplaceOldModle();


        CenterPopupManager.Instance.Queue.Clear();
        // Undoes Observer's changes by enabling smallzoom again and removing the
        // GetDistanceFromFinder added by AddGetDistance.
        for (int i = 0; i < Parents.childCount; i++)
        {
            if (!Parents.GetChild(i).gameObject.GetComponent<smallzoom>().enabled)
            {
                Parents.GetChild(i).gameObject.GetComponent<smallzoom>().enabled = true;
            }
            if (Parents.GetChild(i).gameObject.GetComponent<GetDistanceFromFinder>())
            {
                GameObject.Destroy(Parents.GetChild(i).gameObject.GetComponent<GetDistanceFromFinder>());
            }
        }
        Singleton.Instance.RestoreObserver_Panel();
        Singleton.Instance.ResetBtn();
        Singleton.Instance.clickModelSwitch = true;
    }







    /// <summary>
    /// 显示井下路线
    /// </summary>
    private void ShowPath()
    {
        // The second if is the body of the first; together they require 1 ≤ reachedPoints ≤ the
        // number of groups.
        if(Singleton.Instance.TextureNode != null && Singleton.Instance.TextureNode.Count>0)
        if (reachedPoints > 0 && reachedPoints <= Singleton.Instance.TextureNode.Count)
        {
            fTimer += Time.deltaTime;
            // The phase flips each time more than 0.4 s has built up, so bright and dim arrows
            // swap roughly 2.5 times per second.
            if (fTimer > 0.4f)
            {
                fTimer = 0;
                blinkPhase = blinkPhase * -1;
            }

            if (blinkPhase == 1)
            {
                // In phase 1 even arrows are at full alpha and odd ones at 0.4. The other phase
                // brightens the odd ones and dims the even ones to 0.3, giving an alternating
                // pattern.
                for (int i = 0; i < Singleton.Instance.TextureNode[reachedPoints - 1].Count; i++)
                {
                    if (i % 2 == 0)
                    {
                        Singleton.Instance.TextureNode[reachedPoints - 1][i].transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 1f);
                    }
                    else
                    {
                        Singleton.Instance.TextureNode[reachedPoints - 1][i].transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.4f);
                    }
                }
            }
            else
            {
                for (int i = 0; i < Singleton.Instance.TextureNode[reachedPoints - 1].Count; i++)
                {
                    if (i % 2 != 0)
                    {
                        Singleton.Instance.TextureNode[reachedPoints - 1][i].transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 1f);
                    }
                    else
                    {
                        Singleton.Instance.TextureNode[reachedPoints - 1][i].transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.3f);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Dims every group except index to alpha 0.2. Groups are numbered from 0, so the current one
    /// is reachedPoints - 1.
    /// </summary>
    public void HiddenPath(int index)
    {
        for (int i = 0; i < Singleton.Instance.TextureNode.Count; i++)
        {
            if (i != index)
            {
                for (int y = 0; y < Singleton.Instance.TextureNode[i].Count; y++)
                {
                    Singleton.Instance.TextureNode[i][y].transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.2f);
                }
            }
        }
    }
}
