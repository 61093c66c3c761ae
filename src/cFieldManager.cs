/*
 * Scrolls a chain of field chunks along local z past the run camera, drawing from a fixed pool of
 * repeatable chunks and recycling chunks that leave the view. Update eases m_Speed toward the
 * target set by SetTargetSpeed. Positive speed runs UpdateActiveChunks and negative speed runs
 * ReverseUpdateActiveChunks; each attaches a new chunk to m_LastChunk when the chain's end comes
 * near. PrepareFieldForKickOut resets everything and lays the opening chunks. StartShootingSection
 * swaps the running chunks for the shooting chunk and freezes scrolling. Awake registers with
 * cMasterManager and Start reads its camera manager, which Update needs.
 */
using UnityEngine;
using System.Collections.Generic;

public class cFieldManager : MonoBehaviour {
    public enum eChunkType {
        CHUNK_START = 0,
        CHUNK_MIDDLE,
        CHUNK_REPEATABLE,
        CHUNK_SHOOTING,
    }

    public cFieldChunk m_StartChunk;
    public cFieldChunk m_MiddleChunk;
    public cFieldChunk[] m_RepeatableChunks;
    public cFieldChunk m_ShootingChunk;
    public Animation m_ShootingCrowd;
    public GameObject m_ReflectionPlane;

    /// <summary>
    /// m_ActiveChunks holds the chunks currently placed and scrolling. m_LastChunk is the chain end
    /// that new chunks attach to: the front one when moving forward, the rearmost one in reverse.
    /// </summary>
    private List<cFieldChunk> m_ActiveChunks = new List<cFieldChunk>();
    private cFieldChunk m_LastChunk = null;
    private eChunkType m_NextChunkType = eChunkType.CHUNK_REPEATABLE;
    private cCameraManager m_CameraManager;

    /// <summary>
    /// Visible depth ahead of the camera. Forward mode keeps spawning until the last chunk's far
    /// end passes camera + 21.5 + 3. Reverse mode recycles chunks starting beyond camera + 21.5.
    /// </summary>
    private float m_ScreenMaxSize = 21.5f;
    private float m_Speed;
    private float m_TargetSpeed;
    private float m_Velocity;
    private float m_TargetSpeedTime;
    private bool m_bShootingMode;
    private bool m_bPaused = false;

    private void Awake() {
        // Without a master manager the field neither registers itself nor sets up reflections.
        if(cMasterManager.GetInstance() == null) {
            return;
        }
        cMasterManager.GetInstance().m_FieldManager = this;
        CheckQualityReflections();
    }

	private void Start () {
        m_CameraManager = cMasterManager.GetInstance().m_CameraManager;

        UpdatePitchMaterials();
	}
	
	private void Update () {
        // Shooting mode and pause both freeze scrolling, the reflection plane and speed easing.
        if (m_bShootingMode) return;
        if (m_bPaused) {
            return;
        }

        if (m_Speed > 0) {
            UpdateActiveChunks();
        }
        else if(m_Speed < 0){
            ReverseUpdateActiveChunks();
        }

        if (m_ReflectionPlane) {
            Vector3 reflectionPlanePosition = m_ReflectionPlane.transform.localPosition;
            // Keeps the reflection plane 2 units ahead of the camera.
            reflectionPlanePosition.z = m_CameraManager.GetRunCameraZPos() + 2.0f;
            m_ReflectionPlane.transform.localPosition = reflectionPlanePosition;
        }

        if(m_TargetSpeed != m_Speed) {
            float previousSpeed = m_Speed;
            m_Speed = Mathf.SmoothDamp(m_Speed, m_TargetSpeed, ref m_Velocity, m_TargetSpeedTime);

            // Speed has crossed from positive to negative, so m_LastChunk becomes the active chunk
            // with the lowest z. Reverse spawning then attaches behind the rear of the chain. A
            // speed that lands exactly on 0 does not trigger this.
            if(previousSpeed > 0 && m_Speed < 0) { //Has reversed
                for (int i = 0; i < m_ActiveChunks.Count; ++i) {
                    if(m_ActiveChunks[i].transform.localPosition.z < m_LastChunk.transform.localPosition.z) {
                        m_LastChunk = m_ActiveChunks[i];
                    }
                }
            }
        }
	}

    /// <summary>
    /// The chunk comes from m_NextChunkType. MIDDLE is used once and then switches to REPEATABLE.
    /// REPEATABLE takes the first inactive pooled chunk, and adds nothing if all are active.
    /// SHOOTING has no case, so nothing is added.
    /// </summary>
    private void AddActiveChunk(bool reverse = false) {
        cFieldChunk newChunk = null;
        switch (m_NextChunkType) {
        case eChunkType.CHUNK_START:
            newChunk = m_StartChunk;
            break;
        case eChunkType.CHUNK_MIDDLE:
            newChunk = m_MiddleChunk;
            SetNextChunkType(eChunkType.CHUNK_REPEATABLE);
            break;
        case eChunkType.CHUNK_REPEATABLE:
            for (int i = 0; i < m_RepeatableChunks.Length; ++i) {
                if (m_RepeatableChunks[i].IsChunkActive() == false) {
                    newChunk = m_RepeatableChunks[i];
                    break;
                }
            }
            break;
        }

        if (newChunk) {
            m_ActiveChunks.Add(newChunk);
            newChunk.SetChunkActive(true);
            // With no chain yet, the first chunk sits at z 3.5.
            if (m_LastChunk == null) {
                newChunk.transform.localPosition = new Vector3(0, 0, 3.5f);
            }
            else {
                // Forward offsets by the last chunk's size; reverse offsets by the new chunk's
                // size so the two ends meet. Example: last at z 20 with size 10 gives a forward
                // chunk at 30, or, for a new chunk of size 8, a reverse chunk at 12.
                newChunk.transform.localPosition = m_LastChunk.transform.localPosition + new Vector3(0, 0, reverse ? -newChunk.m_ChunkSize : m_LastChunk.m_ChunkSize);
            }
            m_LastChunk = newChunk;
        }
    }

    private void UpdateActiveChunks() {
        // Iterates backwards so RemoveAt does not skip the next element.
        for (int i = m_ActiveChunks.Count - 1; i >= 0; --i) {
            // The chunk is recycled once its far end (z + size) is more than 5 units behind the
            // camera.
            if (m_ActiveChunks[i].transform.position.z + m_ActiveChunks[i].m_ChunkSize < m_CameraManager.GetRunCameraZPos() - 5.0f) {
                m_ActiveChunks[i].SetChunkActive(false);
                m_ActiveChunks.RemoveAt(i);
            }
            else {
                Vector3 activeChunkPosition = m_ActiveChunks[i].transform.localPosition;
                activeChunkPosition.z -= Time.deltaTime * m_Speed;
                m_ActiveChunks[i].transform.localPosition = activeChunkPosition;
            }
        }
        
        if (m_LastChunk != null) {
            // At most one chunk is added per frame.
            if(m_LastChunk.transform.position.z + m_LastChunk.m_ChunkSize < m_CameraManager.GetRunCameraZPos() + m_ScreenMaxSize + 3.0f) {
                AddActiveChunk();
            }
        }
    }

    private void ReverseUpdateActiveChunks() {
        for (int i = m_ActiveChunks.Count - 1; i >= 0; --i) {
            // In reverse, a chunk whose start lies beyond the visible depth is recycled.
            if (m_ActiveChunks[i].transform.position.z > m_CameraManager.GetRunCameraZPos() + m_ScreenMaxSize) {
                m_ActiveChunks[i].SetChunkActive(false);
                m_ActiveChunks.RemoveAt(i);
            }
            else {
                Vector3 activeChunkPosition = m_ActiveChunks[i].transform.localPosition;
                // With negative speed this increases z, moving chunks away from the camera.
                activeChunkPosition.z -= Time.deltaTime * m_Speed;
                m_ActiveChunks[i].transform.localPosition = activeChunkPosition;
            }
        }

        if (m_LastChunk != null) {
            // The rear chunk still starts less than 10 units behind the camera, so another is
            // attached behind it.
            if (m_LastChunk.transform.position.z > m_CameraManager.GetRunCameraZPos() - 10.0f) {
                AddActiveChunk(reverse: true);
            }
        }
    }

    /// <summary>
    /// time is the SmoothDamp smoothing time Update uses to ease m_Speed toward the target.
    /// </summary>
    public void SetTargetSpeed(float targetSpeed, float time) {
        m_TargetSpeed = targetSpeed;
        m_TargetSpeedTime = time;
    }

    public void PrepareFieldForRun() {
        float targetSpeed = cMasterManager.GetInstance().m_TweakablesManager.m_MaxRunningSpeed;
        // Running speed never drops below 2, whatever the tweakable says.
        targetSpeed = Mathf.Max(targetSpeed, 2.0f);

        SetTargetSpeed(targetSpeed, 0.2f);
    }

    /// <summary>
    /// Stops at once and deactivates every chunk. It then lays the start chunk at 3.5 and two
    /// repeatables after it. The type must be switched to REPEATABLE between the adds, or the start
    /// chunk would be picked again.
    /// </summary>
    public void PrepareFieldForKickOut() {
        m_LastChunk = null;
        m_Speed = m_TargetSpeed = 0.0f;
        m_TargetSpeedTime = 0.0f;

        m_ActiveChunks.Clear();
        for (int i = 0; i < m_RepeatableChunks.Length; ++i){
            m_RepeatableChunks[i].SetChunkActive(false);
        }
        if(m_StartChunk != null) m_StartChunk.SetChunkActive(false);
        if (m_MiddleChunk != null) m_MiddleChunk.SetChunkActive(false);
        if (m_ShootingChunk != null) m_ShootingChunk.SetChunkActive(false);

        SetNextChunkType(eChunkType.CHUNK_START);
        AddActiveChunk();
        SetNextChunkType(eChunkType.CHUNK_REPEATABLE);
        AddActiveChunk();
        AddActiveChunk();
    }

    public void UpdatePitchMaterials() {
        for(int i = 0; i < m_RepeatableChunks.Length; ++i) {
            m_RepeatableChunks[i].UpdatePitchMaterials();
        }
        if (m_StartChunk != null) m_StartChunk.UpdatePitchMaterials();
        if (m_MiddleChunk != null) m_MiddleChunk.UpdatePitchMaterials();
        if (m_ShootingChunk != null) m_ShootingChunk.UpdatePitchMaterials();
    }

    public void SetNextChunkType(eChunkType type) {
        m_NextChunkType = type;
    }

    /// <summary>
    /// The target always becomes -maxSpeed over 0.5s, whatever reverse is. When reverse is true,
    /// one forward chunk is added first. If the start chunk is active, it is then dropped, the
    /// rearmost chunk becomes m_LastChunk, and one chunk is attached behind it.
    /// </summary>
    public void SetReverseDirection(bool reverse) {
        if (reverse) {
            AddActiveChunk();
        }

        float targetSpeed = cMasterManager.GetInstance().m_TweakablesManager.m_MaxRunningSpeed;
        targetSpeed = Mathf.Max(targetSpeed, 2.0f);

        SetTargetSpeed(-targetSpeed, 0.5f);

        if (reverse && m_StartChunk.IsChunkActive()) {
            m_StartChunk.SetChunkActive(false);
            m_ActiveChunks.Remove(m_StartChunk);

            for (int i = 0; i < m_ActiveChunks.Count; ++i){
                if(m_ActiveChunks[i].transform.localPosition.z < m_LastChunk.transform.localPosition.z) {
                    m_LastChunk = m_ActiveChunks[i];
                }
            }
            AddActiveChunk(reverse: true);
        }
        SetNextChunkType(eChunkType.CHUNK_REPEATABLE);
    }

    public bool IsReversed() {
        // Becomes true only once the eased speed is below zero, not as soon as a negative target
        // is set.
        return (m_Speed < 0);
    }

    /// <summary>
    /// Activating places the shooting chunk and reflection plane at the origin and hides the start
    /// and middle chunks. Deactivating shows them again. Repeatable chunks are deactivated either
    /// way.
    /// </summary>
    public void StartShootingSection(bool activate) {
        m_bShootingMode = activate;

        m_ShootingChunk.SetChunkActive(activate);

        if (activate) {
            m_ShootingChunk.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            m_ReflectionPlane.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }

        m_StartChunk.SetChunkActive(!activate);
        m_MiddleChunk.SetChunkActive(!activate);
        for (int i = 0; i < m_RepeatableChunks.Length; ++i){
            m_RepeatableChunks[i].SetChunkActive(false);
        }
    }

    public void Pause(bool pause) {
        m_bPaused = pause;

        // The crowd animation component is disabled while paused.
        if (m_ShootingCrowd) m_ShootingCrowd.enabled = !m_bPaused;
    }

    public void CheckQualityReflections() {
        // Reflections are enabled only above LOW quality. The result drives the pitch fallback
        // shaders and every planar reflection component on children.
        bool reflections = cMasterManager.GetInstance().GetQualityCategory() > cMasterManager.eQualityCategory.LOW;

        cMasterManager.GetInstance().m_PitchManager.CheckFallBackShaders(reflections);

        PlanarRealtimeReflection[] planarReflections = GetComponentsInChildren<PlanarRealtimeReflection>();
        for (int i = 0; i < planarReflections.Length; ++i) {
            planarReflections[i].enabled = reflections;
        }
    }
}
