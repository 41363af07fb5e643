/*
 * Third-person view around a person object, shown through that person's own child camera.
 * SetDistance must run first: it assigns the person and camera and sets the distance limits for
 * the upper or lower level. OnEnter activates that camera and points the name labels and logo
 * shields at it, and OnExit points them back. While the left-side label shows the patrol text,
 * each frame first orbits the camera from mouse drag and then zooms it with the scroll wheel, and
 * the zoom result feeds the next orbit.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 巡视  可左右上下旋转视角状态  和 滚轮视角向前后动  但会跳转
/// </summary>
public class CameraStatePatrol : CameraStateBase
{
    private float RotafShaftX;
    private float RotafShaftY;
    /// <summary>
    /// Desired camera-to-person distance; it is static, so every instance shares it.
    /// </summary>
    private static float fDis;//初始距离
    private float Speed;
    private Vector3 vEndPos;
    private Vector3 vStartPos;
    private Vector3 vStartDir;
    private Vector3 vEndDir;

    public float fMaxDis;
    public float fMinDis;
    
    private List<Renderer> _ObstacleRenderers;


    public List<LogoShield> logoShields;
    private Renderer _tempRenderer;
    private Camera m_camera;
    private Vector3 start_Pos;

    public GameObject people;
    /// <summary>
    /// Only the shield list is created here; the camera is still unset until SetDistance.
    /// </summary>
    public override void Init()
    {
        base.Init();
        state = StateType.Patrol;
        logoShields = new List<LogoShield>();
    }

    public override void OnEnter()
    {
        base.OnEnter();

        _ObstacleRenderers = new List<Renderer>();
        // m_camera is null here unless SetDistance was called beforehand.
        m_camera.gameObject.SetActive(true);

        if (upZiTi != null)
        {
            upZiTi.ChangeCamera(m_camera);
        }
        if (downZiTi != null)
        {
            downZiTi.ChangeCamera(m_camera);
        }

        for (int i = 0; i < logoShields.Count; i++)
        {
            logoShields[i].ChangeCamera(m_camera.gameObject);
        }
    }

    public override void OnExcute()
    {
        // Rotation and zoom run only while this label text matches, but the name labels refresh
        // every frame.
        if (LeftBtnManager.Instance.CameraTog.transform.FindChild("Label").GetComponent<UILabel>().text.Equals("巡视视角"))
        {
            Rota();
            Dis();
        }

        if (upZiTi != null)
        {
            upZiTi.ZoomName();
        }
        if (downZiTi != null)
        {
            downZiTi.ZoomName();
        }
    }

    public override void OnExit()
    {
        base.OnExit();
        // Hands the labels back to the main camera and the shields back to this GameObject,
        // undoing OnEnter.
        m_camera.gameObject.SetActive(false);

        if (upZiTi != null)
        {
            upZiTi.ChangeCamera(Camera.main);
        }
        if (downZiTi != null)
        {
            downZiTi.ChangeCamera(Camera.main);
        }

        for (int i = 0; i < logoShields.Count; i++)
        {
            logoShields[i].ChangeCamera(gameObject);
        }
   }

    /// <summary>
    /// 添加Logo盾牌相机
    /// </summary>
    /// <param name="logoShield"></param>
    public void SaveLogoShield(LogoShield logoShield)
    {
        // Registered shields are switched to the patrol camera on enter and back on exit.
        logoShields.Add(logoShield);
    }

    public void ChangeFollow()
    {
        // The camera is a child of the person, so this local offset puts it 1.5 behind and 2 above
        // the person, looking at head height.
        m_camera.transform.localPosition = -Vector3.forward * 1.5f + Vector3.up * 2f;
        m_camera.transform.LookAt(people.transform.position + Vector3.up * 2);
    }


    public void SetDistance(string DowmOrUp, GameObject people)
    {
        // The upper-level branch uses a close range of 5 to 20 with start 10 and keeps the
        // previously stored orbit angles.
        if (DowmOrUp.Equals("井上"))
        {
            this.people = people;
            m_camera = people.transform.FindChild("Camera").gameObject.GetComponent<Camera>();
            vEndDir = people.transform.position - m_camera.transform.position;
            fDis = 10f;
            fMaxDis = 20f;
            fMinDis = 5f;
           
        }
        else
        {
            this.people = people;
            m_camera = people.transform.FindChild("Camera").gameObject.GetComponent<Camera>();            
            // The other branch uses a range of 70 to 600 with start 300, and seeds the orbit
            // angles by turning this object toward the person.
            vEndDir = people.transform.position - transform.position;
            fDis = 300f;
            fMaxDis = 600f;
            fMinDis = 70f;

            transform.LookAt(people.transform);
            RotafShaftX = transform.eulerAngles.y;
            RotafShaftY = transform.eulerAngles.x;
        }
    }

    private void Rota()
    {
        if (Input.GetMouseButton(0))
        {
            // Dragging with the left button changes the angles by the axis delta times 70 per
            // second.
            RotafShaftX += Input.GetAxis("Mouse X") * Time.deltaTime * 70;
            RotafShaftY -= Input.GetAxis("Mouse Y") * Time.deltaTime * 70;
        }
        // Pitch is held between 0 and 80 degrees, so the camera never goes below the person's
        // level.
        RotafShaftY = Mathf.Clamp(RotafShaftY, 0, 80);
        vEndPos = new Vector3(RotafShaftY, RotafShaftX);
        m_camera.transform.eulerAngles = vEndPos;

        // The goal is fDis back along the new forward; the camera eases toward it by deltaTime
        // times 5 each frame, for example about 0.08 at 60 fps.
        vEndPos = people.transform.position - m_camera.transform.forward * fDis;
        m_camera.transform.position = Vector3.Slerp(m_camera.transform.position, vEndPos, Time.deltaTime * 5f);
        m_camera.transform.LookAt(people.transform);

    }

    private void Dis()
    {
        if (Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            vStartPos = m_camera.transform.position;
            // A fraction of the vector to the person, so a scroll of 0.1 at deltaTime 0.02 moves
            // the camera 2% of the way toward the person; a negative scroll moves it away.
            Speed = Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * 10.0f;
            vStartDir = people.transform.position - m_camera.transform.position;
            m_camera.transform.position += vStartDir * Speed;
            vEndDir = people.transform.position - m_camera.transform.position;
            fDis = vEndDir.magnitude;
            if (vEndDir.magnitude >= fMaxDis)
            {
                // When a limit is crossed the move is undone and fDis is set 0.5 inside the old
                // distance, so Rota eases back toward the allowed range.
                m_camera.transform.position = vStartPos;
                fDis = vStartDir.magnitude - 0.5f;
            }
            else if (vEndDir.magnitude <= fMinDis)
            {
                m_camera.transform.position = vStartPos;
                fDis = vStartDir.magnitude + 0.5f;
            }
        }
    }

    private void JianCe()
    {
        RaycastHit[] hit = Physics.RaycastAll(transform.position, people.transform.position - transform.position);

        if (hit.Length > 0)
        {
            for (int i = 0; i < hit.Length; i++)
            {
                if (hit[i].collider.name != "gongren")
                {
                    _tempRenderer = hit[i].collider.gameObject.GetComponent<Renderer>();

                    _ObstacleRenderers.Add(_tempRenderer);

                    SetMaterialAlpha(_tempRenderer, 0.5f);

                    Debug.Log(hit[i].collider.name + "障碍物！！！！！！！！！！！！！！！！！！！！");
                }
            }
        }
        else
        {
            for (int i = 0; i < _ObstacleRenderers.Count; i++)
            {
                _tempRenderer = _ObstacleRenderers[i];
                SetMaterialAlpha(_tempRenderer, 1.0f);
            }
        }
    }

    void SetMaterialAlpha(Renderer _renderer, float _transpa)
    {
        for (int i = 0, length = _renderer.materials.Length; i < length; ++i)
        {
            Color _color = _renderer.materials[i].color;

            _color.a = _transpa;
            _renderer.materials[i].SetColor("_Color", _color);
        }
    }
}
