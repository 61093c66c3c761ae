/*
 * Smoothly drives the run camera's local position and orthographic size toward targets, and
 * switches between the run and shooting cameras. Callers set a target point or a transform to
 * follow, and Update damps toward it each frame. The shooting camera is moved only by named clips
 * played on its Animation component.
 */
using UnityEngine;

public class cCameraManager : MonoBehaviour {
    public enum eCameraSize {
        NORMAL,
        FAILED_RUN,
    }

    /// <summary>
    /// Smoothing velocity for the size, updated by reference in each SmoothDamp call.
    /// </summary>
    private float m_VelocitySize;
    public Vector3 m_CameraPositionDuringRun = new Vector3(2.25f, 10f, -5f);
	public Vector3 m_CameraRotationDuringRun = new Vector3(40, -8.1f, 0);
	public Vector3 m_CameraPositionDuringMenu = new Vector3(0f, 0f, 0);

    public float m_NormalSize = 6;
    public float m_FailedSize = 4;
    private float m_TargetSize = 6;
    /// <summary>
    /// Size smoothing time; SetSize with 0 applies the size immediately instead.
    /// </summary>
    private float m_TargetSizeTime = 1f;


    public cCameraShake m_CameraShake;

    public Camera m_RunCamera;
    public Camera m_ShootingCamera;

    public Animation m_RunAnimations;
    public Animation m_ShootingAnimations;

    private Vector3 m_TargetPosition;
    private float m_TargetTime;

    /// <summary>
    /// Position smoothing velocity, written by Update and read by IsLerping.
    /// </summary>
    private Vector3 m_Velocity = Vector3.zero;

    private Transform m_FollowTransform;

    private bool m_bShootingCam = false;

    void Awake() {
        if (cMasterManager.GetInstance() == null) {
            return;
        }
        cMasterManager.GetInstance().m_CameraManager = this;
    }

    // Use this for initialization
    void Start() {
    }

    public void ShakeCamera(float decay, float intensity) {
        m_CameraShake.Shake(intensity, decay);
    }

    // Update is called once per frame
    void Update() {

        if (m_FollowTransform != null) {
            // A follow transform overrides any target set by LerpToPosition, on every frame.
            m_TargetPosition = m_FollowTransform.position;
        }

        // Damping continues while the run animation plays, even when the camera is already at the
        // target.
        if ((m_RunCamera.transform.localPosition != m_TargetPosition) || (m_RunAnimations != null && m_RunAnimations.isPlaying)) {
            m_RunCamera.transform.localPosition = Vector3.SmoothDamp(m_RunCamera.transform.localPosition, m_TargetPosition, ref m_Velocity, m_TargetTime);
        }

        // Size is damped only while the run camera is active; otherwise it holds its value.
        if (m_RunCamera.isActiveAndEnabled && m_RunCamera.orthographicSize != m_TargetSize) {
            m_RunCamera.orthographicSize = Mathf.SmoothDamp(m_RunCamera.orthographicSize,m_TargetSize,ref m_VelocitySize,m_TargetSizeTime);
        }
    }

    public void LerpToRunningPos(Vector3 pos, float Time) {
        // Adds the fixed run offset to the given point. Example: pos (0,0,20) gives a target of
        // (2.25,10,15).
        LerpToPosition(pos + m_CameraPositionDuringRun, Time);
    }

    public void LerpToPosition(Vector3 pos, float time) {
        m_TargetPosition = pos;
        m_TargetTime = time;
    }

    public bool IsLerping() {
        // Only the z speed counts; motion along x or y alone reports not lerping.
        return (Mathf.Abs(m_Velocity.z) > 0.1f);
    }

    public void SetCameraToMenuPos() {
        // Places the camera at the menu point at once and makes that point the target as well.
        m_RunCamera.transform.position = m_TargetPosition = m_CameraPositionDuringMenu;
    }

    public void SetSize(eCameraSize camsize, float time = 0) {
        switch (camsize) {
            case eCameraSize.NORMAL: {
                    m_TargetSize = m_NormalSize;
                    break;
                }
            case eCameraSize.FAILED_RUN: {
                    m_TargetSize = m_FailedSize;
            }
                break;
        }

        m_TargetSizeTime = time;
        // A time of 0 applies the size at once; otherwise Update damps toward it over that many
        // seconds.
        if (m_TargetSizeTime == 0) {
            m_RunCamera.orthographicSize = m_TargetSize;
        }
    }

    public void SetFollowTransform(Transform trans) {
        m_FollowTransform = trans;
    }

    public void RemoveFollowTransform() {
        m_FollowTransform = null;
    }

    public void ActivateShootingCamera(bool activate) {
        m_bShootingCam = activate;
        // Only one of the two cameras is active at a time.
        m_RunCamera.gameObject.SetActive(!activate);
        m_ShootingCamera.gameObject.SetActive(activate);
    }

    public void PlayShootingAnim(string anim, float crossFade = 0, bool queued = false) {
        // Does nothing without an Animation component or while the shooting camera is inactive.
        if (m_ShootingAnimations && m_ShootingCamera.isActiveAndEnabled) {
            // A positive crossFade blends into the clip; queued waits for the current clips to
            // finish first.
            if (crossFade > 0) {
                if (queued) {
                    m_ShootingAnimations.CrossFadeQueued(anim, crossFade);
                }
                else {
                    m_ShootingAnimations.CrossFade(anim, crossFade);
                }
            }
            else if (queued) {
                m_ShootingAnimations.PlayQueued(anim);
            }
            else {
                m_ShootingAnimations.Play(anim);
            }
        }
    }

    public float GetRunCameraZPos() {
        // Returns the local z, not the world z, of the run camera.
        return m_RunCamera.transform.localPosition.z;
    }
}
