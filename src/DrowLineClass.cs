/*
 * Turns the ordered route nodes in Singleton.Instance.CurrentLineNode into NavMesh paths between
 * neighbouring nodes and shows them. DrowLine and SaveDwonRoute compute one path for each pair of
 * adjacent nodes and load its corners into the LineRenderer of the pair's first node.
 * SaveDwonRoute also appends every corner to PathManager.DownPathLine for the walking figure and
 * reports the total length. CreateArrow splits each path into steps of about two units and has
 * CreateObject place arrows, grouped per node pair in Singleton.Instance.TextureNode. All methods
 * share one NavMeshPath and overwrite it segment by segment.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrowLineClass
{
    /// <summary>
    /// Shared by every method here; each CalculatePath call replaces its corners, so code that
    /// reads it afterwards sees only the latest segment.
    /// </summary>
    NavMeshPath navMeshPath = new NavMeshPath();
    LineRenderer lineRenderer = new LineRenderer();
    CreateObject createObject;
    List<Vector3> vector;
    /// <summary>
    /// 画线方法，传入路线宽度，颜色，可修改
    /// </summary>
    public void  DrowLine( float lineWidth, Color routeColor,int iNames)
    {
        // A single node has no segment, so nothing is drawn.
        if (Singleton.Instance.CurrentLineNode.Count > 1)
        {
            for (int i = 0; i < Singleton.Instance.CurrentLineNode.Count; i++)
            {
                // Segments before index iNames are computed forward, from node i to node i+1. From
                // iNames on, the path runs from node i+1 back to node i, so its corners are
                // reversed. Example: with four nodes and iNames 2, segments 0 and 1 are forward
                // and segment 2 is reversed. PathManager.ZhiDing passes the node count, so there
                // every segment is forward.
                if (i < Singleton.Instance.CurrentLineNode.Count - 1 && i < iNames)
                {
                    Singleton.Instance.CurrentLineNode[i].GetComponent<NavMeshAgent>().CalculatePath(Singleton.Instance.CurrentLineNode[i + 1].transform.localPosition, navMeshPath);
                }
                else if (i < Singleton.Instance.CurrentLineNode.Count - 1 && i >= iNames)
                {
                    Singleton.Instance.CurrentLineNode[i + 1].GetComponent<NavMeshAgent>().CalculatePath(Singleton.Instance.CurrentLineNode[i].transform.localPosition, navMeshPath);
                }
                // The last index computes no new path, so the last node's renderer is given the
                // corners of the segment before it.
                if (Singleton.Instance.CurrentLineNode[i].GetComponent<LineRenderer>() != null)
                {
                    lineRenderer = Singleton.Instance.CurrentLineNode[i].GetComponent<LineRenderer>();
                }

              

                lineRenderer.material = new Material(Shader.Find("GUI/Text Shader"));
                lineRenderer.SetColors(routeColor, routeColor);
                // A fixed width of 0.4 is used when the displayed name equals "井   下"; otherwise
                // the width comes from the caller.
                if (RightUpManager.Instance.CoalMine_Name.text.Equals("井   下"))
                    lineRenderer.SetWidth(0.4f, 0.4f);
                else
                    lineRenderer.SetWidth(lineWidth, lineWidth);
                // The vertex count must match the corner count before the positions are written.
                lineRenderer.SetVertexCount(navMeshPath.corners.Length);
                for (int y = 0; y < navMeshPath.corners.Length; y++)
                    lineRenderer.SetPosition(y, navMeshPath.corners[y]);
            }
        }
    }
    /// <summary>
    /// 创建箭头
    /// </summary>
    public void CreateArrow()
    {
        vector = new List<Vector3>();
        // Running sum of all corner-to-corner distances along the route, passed to
        // Pathing.SetRouteLength at the end.
        float iPointDistance = 0f;
        // Key of the arrow group for the current node pair, counting from 0 in route order.
        int index = 0;
        if (createObject == null)
            createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
        if (Singleton.Instance.CurrentLineNode.Count > 1)
            for (int i = 0; i < Singleton.Instance.CurrentLineNode.Count - 1; i++)
            {
                // Only a node that still holds a NavMeshAgent computes a path, and its agent is
                // then passed by name to LeftBtnManager.DestroyScript. A node without an agent
                // reuses the corners already in navMeshPath.
                if (Singleton.Instance.CurrentLineNode[i].GetComponent<NavMeshAgent>())
                {
                    Singleton.Instance.CurrentLineNode[i].GetComponent<NavMeshAgent>().CalculatePath(Singleton.Instance.CurrentLineNode[i + 1].transform.localPosition, navMeshPath);
                    LeftBtnManager.Instance.DestroyScript("NavMeshAgent", Singleton.Instance.CurrentLineNode[i]);
                    Debug.Log("创建路线：" + Singleton.Instance.CurrentLineNode[i].transform.position);
                }
                // ShowPath and HiddenPath later read each group by this same number.
                Singleton.Instance.TextureNode.Add(index, new List<GameObject>());
                for (int n = 0; n < navMeshPath.corners.Length - 1; n++)
                {
                    float distance = Vector3.Distance(navMeshPath.corners[n + 1], navMeshPath.corners[n]);
                    iPointDistance += distance;
                    float sepx = (navMeshPath.corners[n + 1].x - navMeshPath.corners[n].x);
                    float sepy = (navMeshPath.corners[n + 1].y - navMeshPath.corners[n].y);
                    float sepz = (navMeshPath.corners[n + 1].z - navMeshPath.corners[n].z);
                    // The cast applies to distance before the integer division. For example, 7.9
                    // units gives (int)7.9 = 7, then 7 / 2 = 3 steps, and each axis step is that
                    // axis's corner difference divided by 3.
                    int AllNums = (int)distance / 2; float x2, y2, z2;
                    if (AllNums > 0)
                    {
                        x2 = sepx / AllNums;
                        y2 = sepy / AllNums;
                        z2 = sepz / AllNums;
                    }
                    else
                    {
                        // Segments shorter than two units give zero steps, and the start corner's
                        // own coordinates are passed in place of a step.
                        x2 = navMeshPath.corners[n].x;
                        y2 = navMeshPath.corners[n].y;
                        z2 = navMeshPath.corners[n].z;
                    }
                    // The final corner segment of the final node pair gets one extra step, so 5
                    // units gives 2 + 1 = 3.
                    if (i == Singleton.Instance.CurrentLineNode.Count - 2 && n == navMeshPath.corners.Length - 2)
                    {
                        AllNums = AllNums + 1;
                    }
                    createObject.CreateArrow(navMeshPath.corners, n, index, AllNums, x2, y2, z2);
                }
                index++;
            }
        createObject.CreateTouringModel("井上");
        LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetRouteLength(iPointDistance);
    }
    /// <summary>
    /// 保存导航走井下
    /// </summary>
    public void SaveDwonRoute(float lineWidth, Color routeColor, int iNames)
    {
        if (Singleton.Instance.CurrentLineNode.Count > 1)
        {
            float iPointDistance = 0f;
            if (createObject == null)
                createObject = GameObject.Find("UI Root").GetComponent<CreateObject>();
            // Stops before the last node, so every iteration has a following node to path to.
            for (int i = 0; i < Singleton.Instance.CurrentLineNode.Count - 1; i++)
            {
                if (i < Singleton.Instance.CurrentLineNode.Count - 1 && i < iNames)
                {
                    Singleton.Instance.CurrentLineNode[i].GetComponent<NavMeshAgent>().CalculatePath(Singleton.Instance.CurrentLineNode[i + 1].transform.localPosition, navMeshPath);
                }
                else if (i < Singleton.Instance.CurrentLineNode.Count - 1 && i >= iNames)
                {
                    Singleton.Instance.CurrentLineNode[i + 1].GetComponent<NavMeshAgent>().CalculatePath(Singleton.Instance.CurrentLineNode[i].transform.localPosition, navMeshPath);
                }
                if (Singleton.Instance.CurrentLineNode[i].GetComponent<LineRenderer>() != null)
                {
                    lineRenderer = Singleton.Instance.CurrentLineNode[i].GetComponent<LineRenderer>();
                }

                lineRenderer.material = new Material(Shader.Find("GUI/Text Shader"));
                lineRenderer.SetColors(routeColor, routeColor);
                lineRenderer.SetWidth(lineWidth, lineWidth);
                lineRenderer.SetVertexCount(navMeshPath.corners.Length);
                for (int y = 0; y < navMeshPath.corners.Length; y++)
                {
                    // The last corner has no successor, so N corners add N-1 distances.
                    if (y != navMeshPath.corners.Length - 1)
                        iPointDistance += Vector3.Distance(navMeshPath.corners[y + 1], navMeshPath.corners[y]);
                    lineRenderer.SetPosition(y, navMeshPath.corners[y]);
                    // Corners are appended in path order, so a reversed segment adds its points
                    // from node i+1 towards node i. ZiDongXunLu walks the list in this order.
                    PathManager.Instance.DownPathLine.Add(navMeshPath.corners[y]);
                }
            }
            LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetRouteLength(iPointDistance);
            createObject.CreateTouringModel("井下");

        }
    }
    /// <summary>
    /// 隐藏之前的巡路
    /// </summary>
    public void HiddenPath()
    {
        // Dims every arrow group except the one at reachedPoints - 1 to alpha 0.2, the same as
        // PathManager.HiddenPath(reachedPoints - 1).
        for (int i = 0; i < Singleton.Instance.TextureNode.Count; i++)
        {
            if (i != (PathManager.Instance.reachedPoints - 1))
            {
                for (int y = 0; y < Singleton.Instance.TextureNode[i].Count; y++)
                {
                    Singleton.Instance.TextureNode[i][y].transform.GetComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0.2f);
                }
            }
        }
    }
}
