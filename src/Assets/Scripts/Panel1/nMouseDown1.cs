/*
 * Fills a detail panel of text labels with one device record. Awake finds the close button, wires
 * its click and hover handlers, and caches each label under "Scroll View1", so ShowItAll must only
 * run after Awake. ShowItAll takes the id from the second '|'-separated part of the name it is
 * given and scans Singleton.Instance.allInfo for a DeviceInfo entry with that AutoId. It writes
 * each field of that entry into its label through JieDuan, and passes the date and setup-time
 * fields through DateTruncation as well. Closing hands the "ShowBackGround" object to
 * ShowPanelManager.Close.
 */
using UnityEngine;

public class nMouseDown1 : MonoBehaviour {
	
	/// <summary>
	/// Each of these fields caches one label object under the scroll view; Init fills them once and
	/// ShowItAll rewrites their UILabel text on every call.
	/// </summary>
	private GameObject DeviceName,DeviceSysNum, DeviceNum, BelongFourItem, DeviceGroupId, DicItem_MarkID;
	private GameObject DevicePrincipald, DeviceSpecifications, DeviceManufacture, DeviceLocation;
	private GameObject DevicePurchaseDate, DeviceFactoryDate, DeviceFirstUseDate, DeviceExpirationDate;
	private GameObject DeviceSetupTime, DeviceState, scrollView;
	private GameObject CloseBtn;
	private int autoId;
	/// <summary>
	/// Object that Close scales away. It is found by name, and GameObject.Find only returns active
	/// objects, so ShowBackGround must be active when Awake runs or null is stored here.
	/// </summary>
	private GameObject AllLevel;
	private void Awake()
	{
		AllLevel = GameObject.Find("ShowBackGround");
		CloseBtn = transform.FindChild("Close").gameObject;
		// Assigning onClick and onHover with = replaces any handler already on this listener
		// instead of adding a second one.
		UIEventListener.Get(CloseBtn).onClick = closeItSelf;
		UIEventListener.Get(CloseBtn).onHover = OnHover;
		// Init runs inside Awake so the labels are cached before any ShowItAll call; if a child is
		// missing, FindChild returns null and the .gameObject access throws, which stops Awake.
		Init();
	}
	
	private void OnHover(GameObject go, bool Switch)
	{
		// Passes the hover state (true on enter, false on exit) straight to Singleton.InMouse.
		Singleton.Instance.InMouse(Switch);
	}
	
    private void closeItSelf(GameObject go)
    {
        // NGUI reports -1 for the left mouse button, so right or middle clicks and touches leave
        // the panel open.
        if (UICamera.currentTouchID == -1)
        {
            Singleton.Instance.ShowPanel_UI.GetComponent<ShowPanelManager>().Close(AllLevel);
        }
    }
    private void Init()
    {
        // Without a '/' path, FindChild looks only at direct children by name, so every label
        // below must sit directly under "Scroll View1".
        scrollView = transform.FindChild("Scroll View1").gameObject;

        DeviceName = scrollView.transform.FindChild("DeviceName").gameObject;
        DeviceSysNum = scrollView.transform.FindChild("DeviceSysNum").gameObject;
        DeviceNum = scrollView.transform.FindChild("DeviceNum").gameObject;
        BelongFourItem = scrollView.transform.FindChild("BelongFourItem").gameObject;
        DeviceGroupId = scrollView.transform.FindChild("DeviceGroupId").gameObject;
        DicItem_MarkID = scrollView.transform.FindChild("DicItem_MarkID").gameObject;
        DevicePrincipald = scrollView.transform.FindChild("DevicePrincipald").gameObject;
        DeviceSpecifications = scrollView.transform.FindChild("DeviceSpecifications").gameObject;
        DeviceManufacture = scrollView.transform.FindChild("DeviceManufacture").gameObject;
        DeviceLocation = scrollView.transform.FindChild("DeviceLocation").gameObject;
        DevicePurchaseDate = scrollView.transform.FindChild("DevicePurchaseDate").gameObject;
        DeviceFactoryDate = scrollView.transform.FindChild("DeviceFactoryDate").gameObject;
        DeviceFirstUseDate = scrollView.transform.FindChild("DeviceFirstUseDate").gameObject;
        DeviceExpirationDate = scrollView.transform.FindChild("DeviceExpirationDate").gameObject;
        DeviceSetupTime = scrollView.transform.FindChild("DeviceSetupTime").gameObject;
        DeviceState = scrollView.transform.FindChild("DeviceState").gameObject;
    }
    public void ShowItAll(string objectName)
    {
        // Example: "x|42" splits into ["x","42"] and yields 42. A name with no '|' throws
        // IndexOutOfRangeException, and a non-numeric part makes int.Parse throw FormatException
        // before any label changes.
        autoId = int.Parse(objectName.Split('|')[1]);
        // When allInfo is null, or no entry matches, nothing is written and the labels keep
        // whatever text the previous call left.
        if (Singleton.Instance.allInfo != null)
        {
            foreach (DatasInfo Info in Singleton.Instance.allInfo)
            {
                // The loop does not break on a match, so if several DeviceInfo entries share this
                // AutoId each one is written in turn and the last one's values remain.
                if (Info.type == MyPreType.DeviceInfo && Info.AutoId == autoId)
                {
                    // Every field repeats this pattern: switch off the label's BoxCollider if it
                    // has one, so NGUI no longer delivers events to it, then set the text from the
                    // record. Each of these objects needs a UILabel, or the text assignment throws
                    // and the fields after it stay unchanged.
                    if (DeviceName.GetComponent<BoxCollider>() != null)
                    {
                        DeviceName.GetComponent<BoxCollider>().enabled = false;
                    }
                    // JieDuan receives both the raw value and the label it will be written to, and
                    // its return value becomes the label text.
                    DeviceName.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.DeviceName, DeviceName.gameObject.GetComponent<UILabel>());
                    if (DeviceSysNum.GetComponent<BoxCollider>() != null)
                    {
                        DeviceSysNum.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceSysNum.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.DeviceSysNum, DeviceSysNum.gameObject.GetComponent<UILabel>());
                    if (DeviceNum.GetComponent<BoxCollider>() != null)
                    {
                        DeviceNum.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceNum.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.DeviceNum, DeviceNum.gameObject.GetComponent<UILabel>());
                    if (BelongFourItem.GetComponent<BoxCollider>() != null)
                    {
                        BelongFourItem.GetComponent<BoxCollider>().enabled = false;
                    }
                    BelongFourItem.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.BelongFourItem, BelongFourItem.gameObject.GetComponent<UILabel>());
                    if (DeviceGroupId.GetComponent<BoxCollider>() != null)
                    {
                        DeviceGroupId.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceGroupId.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.DeviceGroupId, DeviceGroupId.GetComponent<UILabel>());

                    if (DicItem_MarkID.GetComponent<BoxCollider>() != null)
                    {
                        DicItem_MarkID.GetComponent<BoxCollider>().enabled = false;
                    }
                    DicItem_MarkID.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.DicItem_MarkID, DicItem_MarkID.GetComponent<UILabel>());

                    if (DevicePrincipald.GetComponent<BoxCollider>() != null)
                    {
                        DevicePrincipald.GetComponent<BoxCollider>().enabled = false;
                    }
                    DevicePrincipald.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.DevicePrincipald, DevicePrincipald.GetComponent<UILabel>());
                    if (DeviceSpecifications.GetComponent<BoxCollider>() != null)
                    {
                        DeviceSpecifications.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceSpecifications.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.DeviceSpecifications, DeviceSpecifications.GetComponent<UILabel>());
                    if (DeviceManufacture.GetComponent<BoxCollider>() != null)
                    {
                        DeviceManufacture.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceManufacture.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.DeviceManufacture, DeviceManufacture.GetComponent<UILabel>());
                    if (DeviceLocation.GetComponent<BoxCollider>() != null)
                    {
                        DeviceLocation.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceLocation.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.DeviceLocation, DeviceLocation.GetComponent<UILabel>());
                    if (DevicePurchaseDate.GetComponent<BoxCollider>() != null)
                    {
                        DevicePurchaseDate.GetComponent<BoxCollider>().enabled = false;
                    }
                    // Date fields take JieDuan's result and pass it to DateTruncation with the
                    // "日期" argument before display; the three dates and DeviceSetupTime below are
                    // handled the same way.
                    DevicePurchaseDate.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(Info.DevicePurchaseDate, DevicePurchaseDate.GetComponent<UILabel>()),"日期");
                    if (DeviceFactoryDate.GetComponent<BoxCollider>() != null)
                    {
                        DeviceFactoryDate.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceFactoryDate.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(Info.DeviceFactoryDate, DeviceFactoryDate.GetComponent<UILabel>()), "日期");
                    if (DeviceFirstUseDate.GetComponent<BoxCollider>() != null)
                    {
                        DeviceFirstUseDate.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceFirstUseDate.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(Info.DeviceFirstUseDate, DeviceFirstUseDate.GetComponent<UILabel>()),"日期");
                    if (DeviceExpirationDate.GetComponent<BoxCollider>() != null)
                    {
                        DeviceExpirationDate.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceExpirationDate.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(Info.DeviceExpirationDate, DeviceExpirationDate.GetComponent<UILabel>()),"日期");
                    if (DeviceSetupTime.GetComponent<BoxCollider>() != null)
                    {
                        DeviceSetupTime.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceSetupTime.GetComponent<UILabel>().text = Singleton.Instance.DateTruncation(Singleton.Instance.JieDuan(Info.DeviceSetupTime, DeviceSetupTime.GetComponent<UILabel>()), "日期");
                    if (DeviceState.GetComponent<BoxCollider>() != null)
                    {
                        DeviceState.GetComponent<BoxCollider>().enabled = false;
                    }
                    // DeviceState, like the identifying fields above, goes through JieDuan only,
                    // without DateTruncation.
                    DeviceState.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(Info.DeviceState, DeviceState.GetComponent<UILabel>());

                }
            }
        }


    }
}
