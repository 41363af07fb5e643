using UnityEngine;

public class LogoShield : MonoBehaviour
{
    public GameObject cameras;
    public GameObject Logo;
    DoTweenClass tween;
    /// <summary>
    /// True while the logo is faded in; starts true, so the first blocked frame fades it out.
    /// </summary>
    bool IsOpen = true;
    public void ChangeCamera(GameObject camera)
    {
        cameras = camera;
    }
    void Start()
    {
        tween = Singleton.Instance.doTween;
        // Any camera assigned earlier through ChangeCamera is overwritten here by the main camera.
        cameras = Camera.main.gameObject;
        if (cameras.GetComponent<CameraStatePatrol>())
        {
            cameras.GetComponent<CameraStatePatrol>().SaveLogoShield(this);
        }
    }
    void LateUpdate()
    {
        if (Logo != null)
        {
            Ray ray = new Ray(transform.position, cameras.transform.position - transform.position);
            RaycastHit hit;
            // The ray runs from this object toward the camera and is capped at their distance, so
            // only colliders between the two hide the logo.
            if (Physics.Raycast(ray, out hit, Vector3.Distance(cameras.transform.position, transform.position)))
            {
                // The IsOpen check starts each half-second fade once per change instead of every
                // frame.
                if (IsOpen)
                {
                    tween.tweenAlpha(Logo, Logo.GetComponent<UISprite>().color, 0, 0.5f);
                    IsOpen = false;
                }
            }
            else if (!IsOpen)
            {
                tween.tweenAlpha(Logo, Logo.GetComponent<UISprite>().color, 1, 0.5f);
                IsOpen = true;
            }
        }
    }
}
