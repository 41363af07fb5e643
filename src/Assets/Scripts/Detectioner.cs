/*
 * Controls patrol playback speed from four child buttons: slower, pause/resume, faster and stop.
 * It keeps one static instance. On Start it finds the buttons by name, sends their clicks to
 * ChangeSpeed and their hovers to LeftBtnManager's icon handler. ChangeSpeed acts only on
 * left-mouse clicks, and only while a person exists and the path-end, background and detection
 * popups are all hidden. It changes CurrentSpeed and passes the new value to the Pathing panel's
 * speed label. The pause button's normal sprite name also serves as the running/paused flag that
 * the slower and faster buttons check.
 */
using UnityEngine;
using System.Collections.Generic;

public class Detectioner : MonoBehaviour {
    /// <summary>
    /// Set by the first Awake only; later copies of the component leave it pointing at the first
    /// one.
    /// </summary>
    private static Detectioner instance;

    private GameObject LeftBtn_UI;
    public GameObject Detectioner_ShowGroud;
    private GameObject Show_speed2;
    private GameObject Close_Btn;
    private GameObject SpeedLeft;
    public GameObject SpeedMind;
    private GameObject SpeedRight;
    private GameObject SpeedStop;

    public Color test_color = new Color(0.4117647f, 0.32156864f, 0.039215688f);
    public Color Chang_color = new Color(1f, 0f, 0f, 0.6f);

    private float MaxSpeed;
    private float MinSpeed;
    /// <summary>
    /// Speed of the patrol walker; the step size and limits depend on whether the mine-name label
    /// reads "井   下" or "井   上".
    /// </summary>
    public float CurrentSpeed;
    /// <summary>
    /// Holds CurrentSpeed while paused so that resuming can restore it.
    /// </summary>
    public float TempSpeed;
    public static Detectioner Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
        Init();
    }
	void Init()
    {
        // Child lookups throw if a named child is missing, because .gameObject is read on a null
        // result.
        LeftBtn_UI = GameObject.Find("LeftBtn_UI");
        Show_speed2 = transform.FindChild("Show_speed2").gameObject;
        SpeedLeft = transform.FindChild("SpeedLeft").gameObject;
        SpeedMind = transform.FindChild("SpeedMind").gameObject;
        SpeedRight = transform.FindChild("SpeedRight").gameObject;
        SpeedStop = transform.FindChild("SpeedStop").gameObject;
        MaxSpeed = 10;
        MinSpeed = 5;
        UIEventListener.Get(SpeedLeft).onClick = ChangeSpeed;
        // LeftBtnManager.Instance must already exist when Start runs, or these hover hookups fail.
        UIEventListener.Get(SpeedLeft).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(SpeedMind).onClick = ChangeSpeed;
        UIEventListener.Get(SpeedMind).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(SpeedRight).onClick = ChangeSpeed;
        UIEventListener.Get(SpeedRight).onHover = LeftBtnManager.Instance.ChangeIcon;
        UIEventListener.Get(SpeedStop).onClick = ChangeSpeed;
        UIEventListener.Get(SpeedStop).onHover = LeftBtnManager.Instance.ChangeIcon;

    }
    void ChangeSpeed(GameObject btn)
    {
        // In NGUI a touch ID of -1 is the left mouse button, so right and middle clicks are
        // ignored.
        if (UICamera.currentTouchID == -1)
        {
            switch (btn.name)
            {
                case "SpeedLeft":
                    // Slowing down works only while running, that is, while the pause button still
                    // shows the "暂停" sprite.
                    if (PathManager.Instance.people != null && !CenterPopupManager.Instance.PathEnding.activeSelf && !Singleton.Instance.showBackGround.activeSelf && !CenterPopupManager.Instance.Detectioner_ShowGroud.activeSelf && SpeedMind.GetComponent<UIButton>().normalSprite.Equals("暂停"))
                    {
                        if (RightUpManager.Instance.CoalMine_Name.text.Equals("井   下"))
                        {
                            CurrentSpeed -= 0.005f;
                            // Clamps at the lower limit. Example: 0.008 minus 0.005 gives 0.003,
                            // which is raised to 0.005.
                            if (CurrentSpeed <= 0.005f)
                            {
                                CurrentSpeed = 0.005f;
                            }
                        }
                        else
                            if (RightUpManager.Instance.CoalMine_Name.text.Equals("井   上"))
                            {
                                CurrentSpeed -= 0.1f;
                                // The floor here is 0.05, which is not a multiple of the 0.1 step,
                                // so repeated presses from 0.25 go 0.15, then 0.05 and stay there.
                                if (CurrentSpeed <= 0.05f)
                                {
                                    CurrentSpeed = 0.05f;
                                }
                            }
                        // Sends speed in units of the 0.005 step. Pathing multiplies it by 0.3, so
                        // 0.05 becomes 10, which is shown as about 3 m/s. If the label matches
                        // neither mine name, the speed is resent unchanged.
                        LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetSpeed(CurrentSpeed / 0.005f);
                    }
                    break;
                case "SpeedMind":
                    if (PathManager.Instance.people != null && !CenterPopupManager.Instance.PathEnding.activeSelf && !Singleton.Instance.showBackGround.activeSelf && !CenterPopupManager.Instance.Detectioner_ShowGroud.activeSelf)
                    {
                        // The sprite name is the pause state. "暂停" means running, so this click
                        // pauses; any other name means paused, so this click resumes.
                        if (SpeedMind.GetComponent<UIButton>().normalSprite.Equals("暂停"))
                        {
                            TempSpeed = CurrentSpeed;
                            // Zeroes the speed without calling SetSpeed, so the panel keeps
                            // showing the last non-zero value.
                            CurrentSpeed = 0;
                            SpeedMind.GetComponent<UIButton>().normalSprite = "播放2";
                            if (PathManager.Instance.people.transform.FindChild("gongren1") != null)
                            {
                                // The Animator's Idle integer is set to 0 on pause and 1 on
                                // resume. This is done only if the person has a "gongren1" child.
                                PathManager.Instance.people.transform.FindChild("gongren1").GetComponent<Animator>().SetInteger("Idle", 0);
                            }
                        }
                        else
                        {
                            CurrentSpeed = TempSpeed;
                            SpeedMind.GetComponent<UIButton>().normalSprite = "暂停";
                            if (PathManager.Instance.people.transform.FindChild("gongren1") != null)
                            {
                                PathManager.Instance.people.transform.FindChild("gongren1").GetComponent<Animator>().SetInteger("Idle", 1);
                            }
                        }
                    }
                    break;
                case "SpeedRight":
                    if (PathManager.Instance.people != null && !CenterPopupManager.Instance.PathEnding.activeSelf && !Singleton.Instance.showBackGround.activeSelf && !CenterPopupManager.Instance.Detectioner_ShowGroud.activeSelf && SpeedMind.GetComponent<UIButton>().normalSprite.Equals("暂停"))
                    {
                        if (RightUpManager.Instance.CoalMine_Name.text.Equals("井   下"))
                        {
                            CurrentSpeed += 0.005f;
                            // Underground cap is 0.1, which is 20 steps of 0.005 and displays as
                            // about 6 m/s.
                            if (CurrentSpeed >= 0.1f)
                            {
                                CurrentSpeed = 0.1f;
                            }
                        }
                        else
                            if (RightUpManager.Instance.CoalMine_Name.text.Equals("井   上"))
                            {
                                CurrentSpeed += 0.1f;
                                // Surface cap is 5, which is sent as 1000 and displays as about
                                // 300 m/s.
                                if (CurrentSpeed >= 5)
                                {
                                    CurrentSpeed = 5f;
                                }
                            }
                        LeftDownManager.Instance.Pathing.GetComponent<Pathing>().SetSpeed(CurrentSpeed / 0.005f);
                    }
                    break;
                case "SpeedStop":
                    // Stop has no popup or person checks; only the left-click test above applies.
                    PathManager.Instance.OutPatrol();
                    break;
            }
        }
    }
}
