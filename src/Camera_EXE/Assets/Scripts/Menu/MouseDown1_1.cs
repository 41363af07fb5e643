/*
 * Fills a device detail panel with one device record and shows the previous panel again when
 * closed. Awake caches the child objects and wires the close button. ShowItAll takes a key whose
 * second '|'-separated part is a numeric id and finds DeviceInfo entries with that id in the
 * shared Singleton.Instance.allInfo. It writes their name, principal, specifications and location
 * into labels, and an image and a QR texture taken from Singleton.Instance.deviceTextureList.
 * closeItSelf clears both textures so that the next ShowItAll can tell whether a texture matched.
 */
using UnityEngine;
                 
public class MouseDown1_1 : MonoBehaviour
{
    private GameObject DeviceImg;
    private GameObject ImgBox;
    private GameObject DeviceName;
    private GameObject DevicePrincipald;
    private GameObject DeviceSpecifications;
    private GameObject DeviceLocation;
    private GameObject DeviceQrCode;

    private GameObject CloseBtn;  //关闭按钮

    /// <summary>
    /// Panel to reactivate on close; only ShowItAll sets it, so clicking close before any ShowItAll
    /// call dereferences null.
    /// </summary>
    GameObject lastLevel;
    private GameObject scrollView;
    string strSource;
    int autoId;
    GameObject AllLevel;   //头文字

    void Awake()
    {
        AllLevel = GameObject.Find("ShowBackGround");
        CloseBtn = transform.FindChild("Close").gameObject;
        UIEventListener.Get(CloseBtn).onClick = closeItSelf;
        UIEventListener.Get(CloseBtn).onHover = OnHover;//进入物体事件。。。
        Init();
    }

    void OnHover(GameObject go, bool Switch)
    {
        Singleton.Instance.InMouse(Switch);
    }

    void closeItSelf(GameObject go)
    {
        // Only NGUI's left-mouse id passes; other buttons and touches leave the panel open.
        if (UICamera.currentTouchID == -1)//鼠标左键点击
        {
            lastLevel.SetActive(true);
            gameObject.SetActive(false);
            // Clearing the textures lets the null checks in ShowItAll load the fallback when the
            // next device has no matching texture, instead of keeping this device's picture.
            DeviceQrCode.GetComponent<UITexture>().mainTexture = null;
            DeviceImg.GetComponent<UITexture>().mainTexture = null;

        }
    }

    /// <summary>
    /// Children are found by fixed names under "Scroll View1"; a missing name makes FindChild
    /// return null and the .gameObject access throws here in Awake.
    /// </summary>
    void Init()
    {
        scrollView = transform.FindChild("Scroll View1").gameObject;
        DeviceName = scrollView.transform.FindChild("DeviceName").gameObject;
        DevicePrincipald = scrollView.transform.FindChild("DevicePrincipald").gameObject;
        DeviceSpecifications = scrollView.transform.FindChild("DeviceSpecifications").gameObject;
        DeviceLocation = scrollView.transform.FindChild("DeviceLocation").gameObject;
        DeviceQrCode = scrollView.transform.FindChild("QrCode").gameObject;

        ImgBox = scrollView.transform.FindChild("ImgBox").gameObject;
        DeviceImg = ImgBox.transform.FindChild("DeviceImg").gameObject;
    }

    public void ShowItAll(string objectName, GameObject parent)
    {
        lastLevel = parent;
        // For example "Device|42" gives autoId 42; a key without '|' throws
        // IndexOutOfRangeException, and a non-numeric part throws FormatException.
        autoId = int.Parse(objectName.Split(new char[] { '|' })[1]);//获取数据库自动编号。。
     
        if (Singleton.Instance.allInfo != null)
        {
            // There is no break after a match, so if several entries share the id, the last one's
            // values stay on screen.
            foreach (var item in Singleton.Instance.allInfo)
            {
                if (item.type == MyPreType.DeviceInfo && item.AutoId == autoId)
                {
                    // Each text field follows the same pattern: disable its BoxCollider when
                    // present, then set the label to JieDuan's result for the record value and
                    // that label.
                    if (DeviceName.GetComponent<BoxCollider>() != null)
                    {
                        DeviceName.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceName.gameObject.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DeviceName, DeviceName.gameObject.GetComponent<UILabel>());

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

                    if (DeviceLocation.GetComponent<BoxCollider>() != null)
                    {
                        DeviceLocation.GetComponent<BoxCollider>().enabled = false;
                    }
                    DeviceLocation.GetComponent<UILabel>().text = Singleton.Instance.JieDuan(item.DeviceLocation, DeviceLocation.GetComponent<UILabel>());


                    // This is a substring match on texture names and every match overwrites, so
                    // the last matching texture in list order wins; a null or empty path skips
                    // matching entirely.
                    for (int i = 0; i < Singleton.Instance.deviceTextureList.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(item.DeviceImgPath) && Singleton.Instance.deviceTextureList[i].name.Contains(item.DeviceImgPath))
                        {
                            DeviceImg.GetComponent<UITexture>().mainTexture = Singleton.Instance.deviceTextureList[i];
                        }
                    }
                    // Null here means no texture matched, because closeItSelf cleared it; the
                    // fallback comes from Resources, and the cast yields null if that asset isn't
                    // a Texture2D.
                    if (DeviceImg.GetComponent<UITexture>().mainTexture == null)
                    {
                        DeviceImg.GetComponent<UITexture>().mainTexture = Resources.Load("暂无图片", typeof(Texture2D)) as Texture2D;
                    }

                    // Same lookup for the QR texture, keyed by DeviceField3 instead of the image
                    // path.
                    for (int i = 0; i < Singleton.Instance.deviceTextureList.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(item.DeviceField3) && Singleton.Instance.deviceTextureList[i].name.Contains(item.DeviceField3))
                        {
                            DeviceQrCode.GetComponent<UITexture>().mainTexture = Singleton.Instance.deviceTextureList[i];
                        }
                    }
                    if (DeviceQrCode.GetComponent<UITexture>().mainTexture == null)
                    {
                        DeviceQrCode.GetComponent<UITexture>().mainTexture = Resources.Load("暂无图片", typeof(Texture2D)) as Texture2D;
                    }
                }
            }
        }
    }
}
