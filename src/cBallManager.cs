/*
 * Moves the ball between anchor transforms and hands it over to physics. Update either glides the
 * ball toward a marker along an optional sine arc or pins it to the marker. LateUpdate records the
 * position each frame while gravity is off, and ActivateGravity turns that last-frame motion into
 * a launch velocity. A shared random index pairs each green in-flight effect with the score effect
 * at the same index.
 */
using UnityEngine;

public class cBallManager : MonoBehaviour {
    public Rigidbody m_RigidBody;

    public Transform m_BallMarker;
    /// <summary>
    /// Where the current glide began; SetMarker captures it only when a glide time is given.
    /// </summary>
    private Vector3 m_StartingPosition = new Vector3(0, 0, 0);
    /// <summary>
    /// Elapsed glide time; it equals m_fLerpTime when the glide ends, and then both are zeroed,
    /// which IsLerping relies on.
    /// </summary>
    private float m_fLerpingTimer;
    private float m_fLerpTime;
    private float m_fArcHeight;
    private bool m_bTemporaryMarker;

    public ParticleSystem m_GoldShotBallEffect;

    /// <summary>
    /// Picked in ActivateGreenBallEffect and reused by the score and stop methods, so both green
    /// arrays must line up by index; it stays 0 until first picked.
    /// </summary>
    private int m_iGreenshotEffectIndex;
    public ParticleSystem[] m_GreenShotBallEffects;

    public ParticleSystem[] m_GreenShotScoreEffects;

    public TrailRenderer m_Trail;

    /// <summary>
    /// Last position seen while gravity was off; ActivateGravity derives the throw velocity from
    /// it.
    /// </summary>
    private Vector3 m_PreviousPosition;

    void Awake() {
        cMasterManager.GetInstance().m_BallManager = this;
    }

    // Update is called once per frame
    void Update() {
        if (m_BallMarker != null) {
            // A positive glide time means the ball is still travelling toward the marker rather
            // than sitting on it.
            if (m_fLerpTime > 0) {
                m_fLerpingTimer += Time.deltaTime;
                // Clamping makes the final frame land exactly on the marker and lets the equality
                // check below fire.
                if (m_fLerpingTimer >= m_fLerpTime) {
                    m_fLerpingTimer = m_fLerpTime;
                }
                float value = m_fLerpingTimer / m_fLerpTime;
                // The marker position is read every frame, so a moving marker is still reached.
                // Example: time 0.5 and timer 0.25 give value 0.5, and Sin(0.5*PI)=1 lifts the
                // ball by the full arc height.
                Vector3 position = Vector3.Lerp(m_StartingPosition, m_BallMarker.position, value);
                if (m_fArcHeight != 0) {
                    position.y += Mathf.Sin(value * Mathf.PI) * m_fArcHeight;
                }
                transform.position = position;
                if (m_fLerpingTimer == m_fLerpTime) {
                    // Zeroing both ends the glide; later frames take the else branch and snap to
                    // the marker.
                    m_fLerpingTimer = m_fLerpTime = 0;
                }
            }
            else {
                transform.position = m_BallMarker.position;
                transform.localEulerAngles = m_BallMarker.localEulerAngles;

                // A temporary marker is dropped after the ball has been placed on it once, leaving
                // the ball where it is.
                if (m_bTemporaryMarker) {
                    RemoveMarker();
                }
            }
        }
    }

    void LateUpdate() {
        // Sampled only while physics is off, so after release the stored value is the last held
        // position.
        if (!m_RigidBody.useGravity) {
            m_PreviousPosition = transform.position;
        }
    }

    /// <summary>
    /// A timeToLerp of 0 snaps the ball onto the marker in the next Update; an arcHeight of 0 gives
    /// a straight glide.
    /// </summary>
    public void SetMarker(Transform trans, float timeToLerp = 0, float arcHeight = 1f, bool temporaryMarker = false) {
        m_fArcHeight = arcHeight;
        m_BallMarker = trans;
        m_bTemporaryMarker = temporaryMarker;
        m_fLerpTime = timeToLerp;
        m_fLerpingTimer = 0;
        if (timeToLerp > 0) {
            m_StartingPosition = transform.position;
        }
    }

    public void RemoveMarker() {
        m_BallMarker = null;
        m_fLerpTime = 0;
        m_fLerpingTimer = 0;
    }

    /// <summary>
    /// True mid-glide; false with no glide and after one finishes, since both values are then 0.
    /// </summary>
    public bool IsLerping() {
        return (m_fLerpingTimer != m_fLerpTime);
    }

    public void ActivateGravity(bool active, bool fromDunk = false) {
        // Detaching first stops Update from moving the ball against the physics.
        RemoveMarker();
        if (active) {
            if (fromDunk) {

                // A dunk release drops the ball mostly straight down at 8 units per second, with a
                // small random sideways drift.
                Vector3 dir = new Vector3(Random.Range(-1.0f, 1.0f), -8, Random.Range(-1.0f, 1.0f));
                m_RigidBody.velocity = dir;
            }
            else {

                // After the negation this is current minus previous position over frame time: the
                // speed the ball had last frame.
                var dir = (m_PreviousPosition - transform.position);
                dir = dir / Time.deltaTime;
                var maxspeed = 15f;
                dir = -dir;

                // Each component is clamped to ±15 separately. Example: 0.5 units in z over a 0.02
                // s frame gives 25, stored as 15.
                dir = Vector3.Min(dir, new Vector3(maxspeed, maxspeed, maxspeed));
                dir = Vector3.Max(dir, new Vector3(-maxspeed, -maxspeed, -maxspeed));

                m_RigidBody.velocity = dir;
            }
        }
        else {
            m_RigidBody.velocity = new Vector3(0, 0, 0);
        }
        m_RigidBody.useGravity = (active);       
    }

    public void ActivateGreenBallEffect() {
        // The integer overload of Random.Range excludes the upper bound, so the result is always a
        // valid array index.
        m_iGreenshotEffectIndex = Random.Range(0,m_GreenShotBallEffects.Length);
        m_GreenShotBallEffects[m_iGreenshotEffectIndex].gameObject.SetActive(true);
        m_GreenShotBallEffects[m_iGreenshotEffectIndex].Play();
    }


    public void ActivateGoldScoreEffect() {
        m_GoldShotBallEffect.gameObject.SetActive(true);
        m_GoldShotBallEffect.Play();
    }

    /// <summary>
    /// Swaps the in-flight green effect for the score effect at the same index.
    /// </summary>
    public void ActivateGreenScoreEffect() {
        m_GreenShotBallEffects[m_iGreenshotEffectIndex].Stop();
        m_GreenShotBallEffects[m_iGreenshotEffectIndex].gameObject.SetActive(false);
        m_GreenShotScoreEffects[m_iGreenshotEffectIndex].gameObject.SetActive(true);
        m_GreenShotScoreEffects[m_iGreenshotEffectIndex].Play();
    }

    /// <summary>
    /// Uses the last picked green index; green effects at other indices are not touched.
    /// </summary>
    public void StopAllEffects() {
        m_GreenShotBallEffects[m_iGreenshotEffectIndex].Stop();
        m_GreenShotBallEffects[m_iGreenshotEffectIndex].gameObject.SetActive(false);
        m_GreenShotScoreEffects[m_iGreenshotEffectIndex].Stop();
        m_GreenShotScoreEffects[m_iGreenshotEffectIndex].gameObject.SetActive(false);
        m_GoldShotBallEffect.Stop();
        m_GoldShotBallEffect.gameObject.SetActive(false);
    }


    void OnTriggerEnter(Collider other) {
        // No bounce sounds while the run is inactive or while the failed-result or
        // continue-by-video screen is shown.
        if (cMasterManager.GetInstance().m_RunManager.GetState() == cRunManager.eState.INACTIVE ||
            cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.RESULTS_SCREEN_FAILED ||
            cMasterManager.GetInstance().m_GameManager.m_State == cGameManager.eState.CONTINUE_BY_WATCHING_VIDEO_SCREEN) {
            return;
        }

        bool armsTrigger = false;

        if (other.gameObject.layer == 8) { //Ball is colliding with arm, play sound.
            armsTrigger = true;
        }
        else if (other.gameObject.layer == 12) {
            armsTrigger = true;
        }

        // While shooting and the ball is still held (gravity off), contacts make no sound.
        if (cMasterManager.GetInstance().m_RunManager.GetState() == cRunManager.eState.SHOOTING && !m_RigidBody.useGravity) {
            armsTrigger = false;
        }

        if (armsTrigger) {
            cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.BALL_BOUNCE);
        }
    }

    public void TurnOn(bool on) {
        this.gameObject.SetActive(on);
        // Clearing the trail avoids a streak from the previous position, and zeroing velocity
        // stops leftover motion.
        m_Trail.Clear();
        m_RigidBody.velocity = Vector3.zero;
        m_RigidBody.ResetInertiaTensor();
    }
}
