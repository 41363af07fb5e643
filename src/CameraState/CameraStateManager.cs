/*
 * Keeps one camera state component of each kind on this GameObject and runs the current one. Awake
 * registers all six states and enters idle, Update calls the current state's OnExcute every frame,
 * and ChangeState switches between states.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraStateManager : MonoBehaviour
{

    private static CameraStateManager instance;
    public static CameraStateManager Instance
    {
        get{return instance;}
    }

    public CameraStateBase currentState;
    Dictionary<System.Type, CameraStateBase> states = new Dictionary<System.Type, CameraStateBase>();

    void Awake()
    {

        // Only the first manager becomes Instance, but a later one still builds its own states.
        if (instance == null)
        {
            instance = this;
        }
        
        AddState<CameraStateIdle>();
        AddState<CameraStateOperate>();
        AddState<CameraStateLock>();
        AddState<CameraStatePatrol>();
        AddState<CameraStateRoaming>();
        AddState<CameraStateDive>();
        ChangeState<CameraStateIdle>();
    }

    void AddState<T>() where T : CameraStateBase
    {
        T state = gameObject.AddComponent<T>();
        state.Init();
        // Keyed by runtime type, which is exactly T here; adding the same type twice makes
        // Dictionary.Add throw.
        states.Add(state.GetType(), state);
    }
    

    public void ChangeState<T>() where T : CameraStateBase
    {
        if (currentState != null)
        {
            currentState.OnExit();
        }
        // A T that was never registered throws here, after the old state has already exited.
        currentState = states[typeof(T)];
        currentState.OnEnter();
    }

    void Update()
    {
        if (currentState != null)
            currentState.OnExcute();
    }

    public void F()
    {
       
            
    }

}
