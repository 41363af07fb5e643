/*
 * Shows the full record of one device in a detail panel and shows the previous panel again on
 * close. Awake wires the close button's click and hover handlers, and Init caches sixteen label
 * objects under "Scroll View1". ShowItAll takes a key whose second '|'-separated part is the
 * database id and scans Singleton.Instance.allInfo for DeviceInfo entries with that id. It writes
 * each field into its label through Singleton.Instance.JieDuan, and the five date fields also pass
 * through DateTruncation. This panel sets only label text, no textures.
 */
using UnityEngine;
                 
public class MouseDown1 : MonoBehaviour
{
    /// <summary>
    /// One label object per shown field, all filled in Init from the children of scrollView.
    /// </summary>
    private GameObject DeviceName;
    private GameObject DeviceSysNum;
    private GameObject DeviceNum;
    private GameObject BelongFourItem;
    private GameObject DeviceGroupId;
    private GameObject DicItem_MarkID;
    private GameObject DevicePrincipald;
    private GameObject DeviceSpecifications;
    private GameObject DeviceManufacture;
    private GameObject DeviceLocation;
    private GameObject DevicePurchaseDate;
    private GameObject DeviceFactoryDate;
    private GameObject DeviceFirstUseDate;
    private GameObject DeviceExpirationDate;
    private GameObject DeviceSetupTime;
    private GameObject DeviceState;


    private GameObject scrollView;

    private GameObject CloseBtn;  //关闭按钮

    /// <summary>
    /// Panel hidden by the caller and restored by closeItSelf; ShowItAll assigns it, so the close
    /// button must not be used before the first ShowItAll.
    /// </summary>
    GameObject lastLevel;
    /// <summary>
    /// Raw id text from the key, kept between calls although only the parse in ShowItAll reads it.
    /// </summary>
    string str;
    int autoId;

    void closeItSelf(GameObject go)
    {
        // Only NGUI's left-mouse id reacts; right or middle clicks and touches do nothing.
        if (UICamera.currentTouchID == -1)//鼠标左键点击
        {
            // The previous panel is shown before this one hides; the labels are not cleared, so
            // their text stays until the next ShowItAll overwrites it.
            lastLevel.SetActive(true);
            gameObject.SetActive(false);
        }
    }





    /// <summary>
    /// Passes the close button's hover state to Singleton.Instance.InMouse, with Switch true on
    /// enter and false on leave.
    /// </summary>
    void OnHover(GameObject go, bool Switch)
    {
        Singleton.Instance.InMouse(Switch);
    }

    /// <summary>
    /// Awake runs once, when the object is first active, so ShowItAll depends on the panel having
    /// been active once for the cached objects to exist.
    /// </summary>
    void Awake()
    {
        CloseBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(CloseBtn).onClick = closeItSelf;
        UIEventListener.Get(CloseBtn).onHover = OnHover;//进入物体事件。。。
        Init();
    }

    /// <summary>
    /// Each child is found by a fixed name; a renamed or missing child makes FindChild return null,
    /// and the .gameObject access throws and stops the remaining lookups.
    /// </summary>
    void Init()
    {
        scrollView = transform.FindChild("Scroll View1").gameObject;
        DeviceName= scrollView.transform.FindChild("DeviceName").gameObject;
       DeviceSysNum=scrollView.transform.FindChild("DeviceSysNum").gameObject ;
        DeviceNum = scrollView.transform.FindChild("DeviceNum").gameObject;
        




       BelongFourItem=scrollView.transform.FindChild("BelongFourItem").gameObject ;
           DeviceGroupId=scrollView.transform.FindChild("DeviceGroupId").gameObject ;
      DicItem_MarkID= scrollView.transform.FindChild("DicItem_MarkID").gameObject ;
     

      DevicePrincipald  =scrollView.transform.FindChild("DevicePrincipald").gameObject ;
      DeviceSpecifications =scrollView.transform.FindChild("DeviceSpecifications").gameObject ;
     DeviceManufacture=scrollView.transform.FindChild("DeviceManufacture").gameObject ;
    DeviceLocation = scrollView.transform.FindChild("DeviceLocation").gameObject;

    
      
      
      DevicePurchaseDate=scrollView.transform.FindChild("DevicePurchaseDate").gameObject ;
      DeviceFactoryDate = scrollView.transform.FindChild("DeviceFactoryDate").gameObject;
     DeviceFirstUseDate= scrollView.transform.FindChild("DeviceFirstUseDate").gameObject  ;
    DeviceExpirationDate=scrollView.transform.FindChild("DeviceExpirationDate").gameObject ;
    DeviceSetupTime = scrollView.transform.FindChild("DeviceSetupTime").gameObject;
    
    
    DeviceState= scrollView.transform.FindChild("DeviceState").gameObject ;
    }

    public void ShowItAll(string objectName, GameObject parent)
    {
        lastLevel = parent;
        // With the key "Device|42", str is "42" and autoId is 42; with no '|' the [1] index throws
        // IndexOutOfRangeException, and int.Parse throws FormatException on non-digits.
        str = objectName.Split(new char[] { '|' })[1];//获取数据库自动编号。。
        autoId = int.Parse(str);
  
        // If allInfo is null, the labels keep whatever the previous call wrote.
        if (Singleton.Instance.allInfo != null)
        {
            // The loop has no break, so every matching entry is written in turn and the last entry
            // with the id wins.
            foreach (var item in Singleton.Instance.allInfo)
            {
                // Each field of a matching record follows one pattern: disable the label's
                // BoxCollider when present, then set the label text to JieDuan's result for the
                // record value and that label.
                if (item.type == MyPreType.DeviceInfo && item.AutoId == autoId)
                {
                    if (DeviceName.GetComponent<BoxCollider>() != null)
                    {
                        DeviceName.GetComponent<BoxCollider>().enabled = false;
                    }
                    // GetComponent<UILabel>() is called twice per field, once for the assignment
                    // target and once as JieDuan's argument; both calls return the same label.
                    DeviceName.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DeviceName, DeviceName.gameObject.GetComponent<UILabel>());

                    if (DeviceSysNum.GetComponent<BoxCollider>() != null)
                    {
                        DeviceSysNum.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceSysNum.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DeviceSysNum, DeviceSysNum.gameObject.GetComponent<UILabel>());

                    if (DeviceNum.GetComponent<BoxCollider>() != null)
                    {
                        DeviceNum.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceNum.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DeviceNum, DeviceNum.gameObject.GetComponent<UILabel>());

                    if (BelongFourItem.GetComponent<BoxCollider>() != null)
                    {
                        BelongFourItem.GetComponent<BoxCollider>().enabled = false;
                    }
                    BelongFourItem.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.BelongFourItem, BelongFourItem.gameObject.GetComponent<UILabel>());

                    if (DeviceGroupId.GetComponent<BoxCollider>() != null)
                    {
                        DeviceGroupId.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceGroupId.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DeviceGroupId, DeviceGroupId.GetComponent<UILabel>());

                    if (DicItem_MarkID.GetComponent<BoxCollider>() != null)
                    {
                        DicItem_MarkID.GetComponent<BoxCollider>().enabled = false;
                    }

                    DicItem_MarkID.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DicItem_MarkID, DicItem_MarkID.GetComponent<UILabel>());

                    if (DevicePrincipald.GetComponent<BoxCollider>() != null)
                    {
                        DevicePrincipald.GetComponent<BoxCollider>().enabled = false;
                    }
                    DevicePrincipald.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DevicePrincipald, DevicePrincipald.GetComponent<UILabel>());

                    if (DeviceSpecifications.GetComponent<BoxCollider>() != null)
                    {
                        DeviceSpecifications.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceSpecifications.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DeviceSpecifications, DeviceSpecifications.GetComponent<UILabel>());

                    if (DeviceManufacture.GetComponent<BoxCollider>() != null)
                    {
                        DeviceManufacture.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceManufacture.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DeviceManufacture, DeviceManufacture.GetComponent<UILabel>());

                    if (DeviceLocation.GetComponent<BoxCollider>() != null)
                    {
                        DeviceLocation.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceLocation.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DeviceLocation, DeviceLocation.GetComponent<UILabel>());


                    // From here on, the five date fields add one step: the JieDuan result goes to
                    // DateTruncation together with a fixed second argument.
                    if (DevicePurchaseDate.GetComponent<BoxCollider>() != null)
                    {
                        DevicePurchaseDate.GetComponent<BoxCollider>().enabled = false;
                    }

                    DevicePurchaseDate.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(item.DevicePurchaseDate, DevicePurchaseDate.GetComponent<UILabel>()),"日期");

                    if (DeviceFactoryDate.GetComponent<BoxCollider>() != null)
                    {
                        DeviceFactoryDate.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceFactoryDate.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(item.DeviceFactoryDate, DeviceFactoryDate.GetComponent<UILabel>()), "日期");

                    if (DeviceFirstUseDate.GetComponent<BoxCollider>() != null)
                    {
                        DeviceFirstUseDate.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceFirstUseDate.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(item.DeviceFirstUseDate, DeviceFirstUseDate.GetComponent<UILabel>()), "日期");


                    if (DeviceExpirationDate.GetComponent<BoxCollider>() != null)
                    {
                        DeviceExpirationDate.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceExpirationDate.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(item.DeviceExpirationDate, DeviceExpirationDate.GetComponent<UILabel>()), "日期");

                    if (DeviceSetupTime.GetComponent<BoxCollider>() != null)
                    {
                        DeviceSetupTime.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceSetupTime.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(item.DeviceSetupTime, DeviceSetupTime.GetComponent<UILabel>()), "日期");

                    // DeviceState is the last field and goes back to plain JieDuan, without
                    // DateTruncation.
                    if (DeviceState.GetComponent<BoxCollider>() != null)
                    {
                        DeviceState.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceState.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DeviceState, DeviceState.GetComponent<UILabel>());
                }
            }
        }
    }
}
