/*
 * Gives each direct child of this object a name logo in the NGUI overlay that tracks the child's
 * on-screen position. In Start, createUI clones Prefabs/Logo once per child under
 * UIParentPanel/cloneLogoDOWN, labels the clone with the child's name and stores it on a
 * LogoShield added to the child, so list_Models and list_UI stay parallel by index. Follow places,
 * shows or hides every logo in each LateUpdate, and ZoomName sets logo scale by camera distance.
 */
using UnityEngine;
using System.Collections.Generic;

public class DownLogoPos : MonoBehaviour
{

    private List<GameObject> list_UI;
    private Transform Parents;
    private List<Transform> list_Models;        //模型位置
    private Vector3 ModelPos;
    private Vector3 vDir;
    private float Angles;
    private UILabel workshop;
    private GameObject sprite;
    private int logoIndex;
    private Camera mainCamera;
    public float maxDis;
    public float minDis;
    private float MinLocal;
    public Dictionary<Transform, GameObject> LogoDic;


    void Start()
    {
        MinLocal = 0.6f;
        createUI();
        mainCamera = Camera.main;
        // ZoomName must come after mainCamera is set because it reads the camera position, while
        // createUI does not use the camera.
        ZoomName();
    }
    void LateUpdate()
    {
        Follow();
    }
    void createUI()
    {
        logoIndex = 0;
        list_Models = new List<Transform>();
        list_UI = new List<GameObject>();
        Parents = GameObject.Find("UI Root").transform.FindChild("UIParentPanel").FindChild("cloneLogoDOWN");
        if (transform.childCount > 0)
        {
            foreach (Transform child in transform)
            {
                list_UI.Add(Instantiate(Resources.Load("Prefabs/Logo")) as GameObject); 
                list_UI[logoIndex].transform.SetParent(Parents);
                list_UI[logoIndex].transform.localScale = Vector3.one;
                list_UI[logoIndex].name = child.name;
                child.gameObject.AddComponent<LogoShield>();
                child.gameObject.GetComponent<LogoShield>().Logo = list_UI[logoIndex];
                list_Models.Add(child);
                workshop = list_UI[logoIndex].GetComponentInChildren<UILabel>();
                workshop.text = child.name;
                logoIndex++;
            }
        }
    }



    void Follow()
    {
        for (int i = 0; i < list_Models.Count; i++)
        {
            ModelPos = mainCamera.WorldToScreenPoint(list_Models[i].position);
            ModelPos.z = 0;
            vDir = list_Models[i].position - mainCamera.transform.position;
            Angles = Vector3.Angle(mainCamera.transform.forward, vDir);
            // Logos of models 80 degrees or more off the camera's forward axis are deactivated,
            // which includes any model behind the camera. Their position is still updated.
            if (Angles < 80f)          //判断模型是否在Camera的正面，0-90度是在正面
            {
                list_UI[i].gameObject.SetActive(true);
            }
            else
            {
                list_UI[i].gameObject.SetActive(false);
            }
          // WorldToScreenPoint counts pixels from the bottom-left corner, and subtracting half the
          // camera's integer pixel size re-centres the point. On a 1600x900 camera, screen point
          // (1000, 300) becomes (200, -150).
          list_UI[i].transform.localPosition = ModelPos - new Vector3(mainCamera.pixelWidth / 2, mainCamera.pixelHeight / 2, 0);
        }
    }
    // 改变名牌的大小
    public void ZoomName()
    {
        for (int i = 0; i < list_Models.Count; i++)
        {
            Vector3 distans = list_Models[i].position - mainCamera.transform.position;
            // With minDis 10 and maxDis 50, a model 20 away scales to 1 - 10/40 = 0.75, and one 40
            // away gives 0.25, which is clamped up to MinLocal 0.6. Beyond maxDis the scale is
            // zero; at or within minDis it is 1.
            if (distans.magnitude > maxDis)
            {
                list_UI[i].transform.localScale = Vector3.zero;
            }
            else if (minDis < distans.magnitude && distans.magnitude <= maxDis)
            {
                if (1f - (distans.magnitude - minDis) / (maxDis - minDis) <= MinLocal)
                {
                    list_UI[i].transform.localScale = Vector3.one * MinLocal;
                }
                else
                {
                    list_UI[i].transform.localScale = Vector3.one * (1f - (distans.magnitude - minDis) / (maxDis - minDis));
                }
            }
            else if (distans.magnitude <= minDis)
            {
                list_UI[i].transform.localScale = Vector3.one;
            }
        }
    }
    #region 设置相机
    public void ChangeCamera(Camera MainCamera)
    {
        mainCamera = MainCamera;
    }
    #endregion
}
