/*
 * Drives one court character of type ENEMY or PLAYER through its animations, movement and shooting
 * sequence. All motion is applied to m_Parent. Update runs each frame in a fixed order: it pins
 * the character to a shooting marker, runs the idle fidget timers, then the runner chase state
 * machine, the shooting state machine, an optional look-at, and a timed lerp of local position and
 * yaw toward targets. ReactToPass, AfterPassingBall, SetTargetRotation and the runner states set
 * those targets. SwitchModel must run before any clip plays, since it builds the character
 * instance, the Animation component and the bone references. FreeObstacle resets the shared
 * movement and state fields, hides m_Parent and hands the object back to cObstaclesManager.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

/// <summary>
/// The component sits on a child of m_Parent. Awake captures that parent, and every position and
/// rotation change below targets it rather than this transform.
/// </summary>
public class cObstacle : MonoBehaviour {
    
    //IDs for character animations
    public enum eAnims 
    {
        /// <summary>
        /// PlayAnim(eAnims) maps each ID to one clip name, or to two in the case of
        /// BEGIN_DRIBBLING. DRIBBLE_FORWARDS picks among several run clips by character run type.
        /// </summary>
        DRIBBLE_FORWARDS,
        DRIBBLE_BACKWARDS,
        PASS_LEFT,
        PASS_RIGHT,
        BEGIN_DRIBBLING,
        SHOOTING_IDLE,
        TEAMMATE_SHOOTING_IDLE,
        ENEMY_RUNNER_ANIM,
        ENEMY_RUN_COLLIDE,
        PLAYER_DISPOSSESSED,
        ENEMY_SHOOTING_IDLE,
    }

    /// <summary>
    /// SetRunnerState runs each state's entry action once, and UpdateRunner advances the state per
    /// frame. RUNNING leads to STEALING, or to TUTORIAL_HALT in the defender tutorial. STEALING and
    /// STOLEN lead to NONE, MISSED leads to FREEUP, and FREEUP frees the obstacle.
    /// </summary>
    public enum eRunnerState
    {
        RUNNING,
        STEALING,
        STOLEN,
        MISSED,
        FREEUP,
        TUTORIAL_HALT,
        NONE,
    }

    /// <summary>
    /// Only read while m_bRunner is true, because Update sends runners to UpdateRunner and returns.
    /// </summary>
    private eRunnerState m_RunnerState = eRunnerState.NONE;

    /// <summary>
    /// The player path is ROTATE_TO_NET or ROTATE_FOR_ANIM, then BEGIN_SHOOT_ANIM, then LERP_BALL
    /// when the ball must travel, then FINISHED_LERPING. The defender path is
    /// ROTATE_FOR_ANIM_ENEMY, then BEGIN_SHOOT_ANIM_ENEMY, then NONE once the clip length has
    /// elapsed.
    /// </summary>
    public enum eShootingAnimState
    {
        ROTATE_TO_NET,
        ROTATE_FOR_ANIM,
        ROTATE_FOR_ANIM_ENEMY,
        BEGIN_SHOOT_ANIM,
        BEGIN_SHOOT_ANIM_ENEMY,
        LERP_BALL,
        FINISHED_LERPING,
        NONE,
    }
    [HideInInspector]
    private eShootingAnimState m_ShootingAnimState = eShootingAnimState.NONE;


    //Character type
    public enum eType
    {
        /// <summary>
        /// Selects the colour source, the idle clips and the ReactToPass branch. A COUNT value
        /// matches neither branch in SetTeamColours, so it would pass null team colours and a null
        /// shirt.
        /// </summary>
        ENEMY,
        PLAYER,
        COUNT
    }
    [HideInInspector]
    public eType m_Type;


    //Shooting type
    public enum eShootingType
    {
        /// <summary>
        /// ShootAtNet sets GOLD or GREEN, StartFancyScoringAnim sets GREEN, and ShootAtNetAndMiss
        /// sets FAIL. The value chooses the ball target in LERP_BALL and the scoring branch in
        /// FINISHED_LERPING.
        /// </summary>
        GOLD,
        GREEN,
        FAIL,
    }

    /// <summary>
    /// FreeObstacle puts this back to -1, its starting value.
    /// </summary>
    public int                      m_iRoundIndex           = -1;

    //Manager references
    private cObstaclesManager       m_ObstaclesManager      = null;
    private cMasterManager          m_MasterManager         = null;

    //Animations
    private Animation               m_Animations            = null;

	//References
	public Transform                m_Parent                = null;  //The parent transform
	/// <summary>
	/// Found by UpdateReferences through the MARKER_BALL tag. The ball manager is pointed at it
	/// whenever this character takes the ball.
	/// </summary>
	private Transform               m_BallMarker            = null;  //The ball holding position marker
    /// <summary>
    /// Found by UpdateReferences through the exact child name foot_left.
    /// </summary>
    private Transform               m_LeftFoot              = null;  //The passing foot
    /// <summary>
    /// Found by UpdateReferences through the exact child name foot_right.
    /// </summary>
    private Transform               m_RightFoot             = null;  //The passing foot
    [HideInInspector]
    public cShootingPosition        m_ShootingPosMarker     = null;  //The ball holding position marker

    //Rotating & Positioning
    private Transform               m_LookAtTransform       = null;
    /// <summary>
    /// Added to all three Euler angles after the look-at, once the pitch has been fixed.
    /// </summary>
    private Vector3                 m_LookAtOffset;
	/// <summary>
	/// Transition end point. The lerp runs from m_CurrentPosition to this value.
	/// </summary>
	private Vector3                 m_TargetPosition        = new Vector3(0.0f, 0.0f, 0.0f);
	/// <summary>
	/// Transition start point, not the live position. When a transition completes, both this and
	/// the target collapse to the reached position.
	/// </summary>
	private Vector3                 m_CurrentPosition       = new Vector3(0.0f, 0.0f, 0.0f);
    [HideInInspector]
    public GameObject               m_CharacterInstance     = null;
    public cCharacterColours        m_CharacterColours      = null;
    public cCharacterNumbers        m_CharacterNumber       = null;
	/// <summary>
	/// Transition end yaw in degrees. SetTargetRotation may push it outside 0..360 so the lerp
	/// takes the short way round.
	/// </summary>
	private float                   m_TargetRotation        = 0.0f;
	/// <summary>
	/// Transition start yaw. The rotation states in UpdateShootingAnimState wait for this to equal
	/// m_TargetRotation.
	/// </summary>
	private float                   m_CurrentRotation       = 0.0f;
	/// <summary>
	/// Counts up to m_TransitionLength. The ratio of the two is the lerp factor.
	/// </summary>
	private float                   m_TransitionTimer       = 0.0f;
	/// <summary>
	/// A transition runs only while this is above zero. Zero means no movement is in progress.
	/// </summary>
	private float                   m_TransitionLength      = 0.0f;
	/// <summary>
	/// Counts down before the transition starts. While it is positive, Update returns before the
	/// lerp.
	/// </summary>
	private float                   m_TransitionDelay       = 0.0f;
    /// <summary>
    /// When true, Update runs only UpdateIdle and skips runner, shooting, look-at and transition
    /// work.
    /// </summary>
    private bool                    m_Idling                = false;
    private float                   m_IdlingTimer           = 0.0f;
    /// <summary>
    /// Unlike m_Idling, this does not stop the rest of Update from running.
    /// </summary>
    private bool                    m_ShootingIdling        = false;
    private float                   m_ShootingIdlingTimer   = 0.0f;
    /// <summary>
    /// Countdown used by the BEGIN_SHOOT_ANIM states to decide when to leave them.
    /// </summary>
    private float                   m_fShootingAnimTimer    = 0.0f;
    private string                  m_ShootingAnim          = null;
    private string                  m_ShootingCamAnim       = null;
    /// <summary>
    /// True for ShootAtNet and ShootAtNetAndMiss and false for the fancy and defender animations.
    /// It decides whether BEGIN_SHOOT_ANIM moves on to LERP_BALL or straight to FINISHED_LERPING.
    /// </summary>
    private bool                    m_ShotNeedsLerping      = false;
    /// <summary>
    /// Checked when a transition completes. FreeObstacle is called at that point, so a move can end
    /// with the character hidden and returned.
    /// </summary>
    private bool                    m_bFreeAfterMovement    = false;
    private eShootingType           m_ShootingType; 
    /// <summary>
    /// While true, Update hands control to UpdateRunner every frame and skips shooting, look-at and
    /// transition work.
    /// </summary>
    private bool                    m_bRunner               = false;
    /// <summary>
    /// Duration of the current runner leg. The lerp factor is m_fRunnerTimer divided by this value,
    /// capped at 1.
    /// </summary>
    private float                   m_fRunnerMaxTimer       = 3.0f;
    private float                   m_fRunnerTimer          = 0.0f;
    private Vector3                 m_RunnerDestination     = new Vector3(0.0f, 0.0f, 0.0f);

    /// <summary>
    /// Kept so the previous particle can be Reset when fire is reapplied or removed.
    /// </summary>
    private cParticle               m_CurrentFireParticle = null;
    private BoxCollider             m_Collision = null;

    /// <summary>
    /// Passed to TakeBackNumber by GiveBackAboveNumber, then set to -1.
    /// </summary>
    public int                     m_AboveNumberIndex = -1;

    
	/// <summary>
	/// Manager references are fetched here rather than in Start, so methods called right after
	/// instantiation already have them.
	/// </summary>
	void Awake()
	{
		m_Parent = transform.parent;
		m_MasterManager = cMasterManager.GetInstance();
        m_ObstaclesManager = m_MasterManager.m_ObstaclesManager;
	}

    /// <summary>
    /// Scans m_Parent and its active descendants, since GetComponentsInChildren skips inactive
    /// objects by default. If several children match, the last one scanned wins. If none match, the
    /// field keeps its previous value.
    /// </summary>
    public void UpdateReferences()
    {
        Transform[] children = m_Parent.GetComponentsInChildren<Transform>();
        for(int i = 0; i < children.Length; i++)
        {
            if(children[i].CompareTag("MARKER_BALL"))
            {
                m_BallMarker = children[i];
            }
            else if(children[i].name == "Collider")
            {
                m_Collision = children[i].GetComponent<BoxCollider>();
            }
            else if(children[i].name == "foot_left")
            {
                m_LeftFoot = children[i];
            }
            else if(children[i].name == "foot_right")
            {
                m_RightFoot = children[i];
            }
        }
    }

	// Use this for initialization
	void Start() 
	{
	}

	// Update is called once per frame
	void Update() 
	{
        // Runs first, so every later step in Update starts from the marker's position.
        if(m_ShootingPosMarker != null)
        {
            //Keep me in the same position as the marker!
            m_Parent.transform.position = m_ShootingPosMarker.transform.position;
        }

        // Idling returns early, so an idle character ignores runner, shooting and transition
        // updates until a PlayAnim(eAnims) call clears the flag.
        if(m_Idling)
        {
            UpdateIdle();
            return;
        }

        // There is no return here, so shooting idle fidgets run alongside the shooting state
        // machine and the transitions.
        if (m_ShootingIdling)
        {
            UpdateShootingIdle();
        }

        // A runner's position comes from RunningTimeStateCheck, so the generic transition below is
        // skipped.
        if (m_bRunner)
        {
            UpdateRunner();
            return;
        }

        // The shooting state machine advances only while the run manager reports SHOOTING.
        if(m_MasterManager.m_RunManager.GetState() == cRunManager.eState.SHOOTING)
        {
            UpdateShootingAnimState();
        }

        // Faces the target each frame. The pitch is then forced to 270 and the offset added, which
        // overrides any yaw set by a transition in the same frame.
        if (m_LookAtTransform)
        {
            m_Parent.transform.LookAt(m_LookAtTransform.position);
            Vector3 ang = m_Parent.transform.eulerAngles;
            ang.x = 270.0f;
            ang += m_LookAtOffset;
            m_Parent.transform.eulerAngles = ang;
        }

        // Delays the start of a transition. For example, ReactToPass sets 0.25 s for a correct
        // PLAYER pass, matching the ball marker delay. On the frame the delay reaches zero, the
        // transition proceeds.
        if(m_TransitionDelay > 0.0f)
        {
            m_TransitionDelay -= Time.deltaTime;

            if(m_TransitionDelay <= 0.0f)
            {
                m_TransitionDelay = 0.0f;
            }
            else
            {
                return;
            }
        }

		//Updating transition
		if (m_TransitionLength > 0.0f && m_TransitionTimer < m_TransitionLength)
		{
			// The timer is clamped to the length, so the final lerp factor is exactly 1 and the
			// equality test below succeeds.
			m_TransitionTimer += Time.deltaTime;

			if (m_TransitionTimer >= m_TransitionLength)
			{
				m_TransitionTimer = m_TransitionLength;
            }

            // Yaw is written to localEulerAngles with x at -90 and z at 0, and only when start and
            // end differ.
            if(m_CurrentRotation != m_TargetRotation)
            {
                float rotation = Mathf.Lerp(m_CurrentRotation, m_TargetRotation, m_TransitionTimer / m_TransitionLength);
                m_Parent.transform.localEulerAngles = new Vector3(-90.0f, rotation, 0.0f);
            }
			
			if (m_CurrentPosition != m_TargetPosition)
			{
				m_Parent.transform.localPosition = Vector3.Lerp(m_CurrentPosition, m_TargetPosition, m_TransitionTimer / m_TransitionLength);
			}

			// The transition has completed. Start and target are rebased to the transform's
			// current values, and m_TransitionLength is reset to 0 so this block stops running.
			if (m_TransitionTimer == m_TransitionLength)
			{
                m_TargetRotation = m_CurrentRotation = m_Parent.transform.eulerAngles.y;
				m_TargetPosition = m_CurrentPosition = m_Parent.transform.localPosition;
				m_TransitionLength = 0.0f;
				m_TransitionTimer = 0.0f;

                // The flag is cleared before FreeObstacle runs, so the free happens only once.
                if(m_bFreeAfterMovement)
                {
                    m_bFreeAfterMovement = false;
                    FreeObstacle();
                }
			}
		}
	}

    /// <summary>
    /// Runs only after SetShootingIdling(true) has started the timer at 3 s. A timer of zero stays
    /// inert.
    /// </summary>
    void UpdateShootingIdle()
    {
        if(m_ShootingIdlingTimer > 0.0f)
        {
            m_ShootingIdlingTimer -= Time.deltaTime;
            if(m_ShootingIdlingTimer <= 0.0f)
            {
                //Queue a shooting idle fidget anim and refresh m_ShootingIdlingTimer
                int anim = Random.Range(0, 2);
                string selectedFidget = string.Empty;
                switch(anim)
                {
                    case 0: selectedFidget = "bball_team_call_for_ball_1"; break;
                    case 1: selectedFidget = "bball_team_call_for_ball_2"; break;
                }

                // The fidget cross-fades in at once. The idle loop is queued below, so it resumes
                // when the fidget ends.
                this.PlayAnim(selectedFidget, false, 0.1f);
                // The next fidget is due after the clip length plus 1 to 8 s. For example, a 2 s
                // clip plus a random 5 s gives 7 s.
                m_ShootingIdlingTimer = m_Animations.GetClip(selectedFidget).length;
                m_ShootingIdlingTimer += Random.Range(1.0f, 8.0f);

                //Return to idle after!
                if(m_Type == eType.ENEMY)
                    this.PlayAnim("bball_defender_idle", true, 0.1f);
                else
                    this.PlayAnim("bball_team_idle", true, 0.1f);
            }
        }
    }

    /// <summary>
    /// Started at 3 s by SetIdling(true). It uses the private PlayAnim overload, so playing fidgets
    /// never clears m_Idling.
    /// </summary>
    void UpdateIdle()
    {
        if (m_IdlingTimer > 0.0f)
        {
            m_IdlingTimer -= Time.deltaTime;
            if (m_IdlingTimer <= 0.0f)
            {
                //Queue a random idle fidget anim and refresh m_IdlingTimer
                int anim = Random.Range(0, 2);
                string selectedFidget = string.Empty;
                switch(anim)
                {
                    case 0: selectedFidget = "bball_player_idle_fidget"; break;
                    case 1: selectedFidget = "bball_player_idle_fidget_2"; break;
                }

                this.PlayAnim(selectedFidget, false, 0.1f);
                // The clip must exist on m_Animations, since GetClip's length is read directly.
                m_IdlingTimer = m_Animations.GetClip(selectedFidget).length;
                m_IdlingTimer += Random.Range(1.0f, 8.0f);

                //Return to idle after!
                this.PlayAnim("bball_player_idle", true);
            }
        }
    }

	/// <summary>
	/// Clears the runner flag and the shooting marker. When a number component exists,
	/// m_CharacterColours must also be set, because its number colour is read.
	/// </summary>
	public void Initialise()
	{
        m_bRunner = false;

        if (m_CharacterNumber)
            m_CharacterNumber.ChooseRandomNumber(m_CharacterColours.m_NumberColour);
        RemoveShootingPosMarker();
	}

    /// <summary>
    /// Cancels any unfinished transition by snapping start values to the targets, so a re-enabled
    /// character does not resume an old lerp. m_TransitionDelay is left unchanged.
    /// </summary>
    void OnEnable(){
        m_TransitionLength = 0.0f;
        m_TransitionTimer = 0.0f;
        m_CurrentPosition = m_TargetPosition;
        m_CurrentRotation = m_TargetRotation;
    }

    /// <summary>
    /// Returns the shirt number and removes the fire effect each time the object is hidden.
    /// FreeObstacle's deactivation of m_Parent also triggers this.
    /// </summary>
    void OnDisable(){
        if (m_CharacterNumber)
            m_CharacterNumber.GiveNumberBack();

        DeactivateFireEffect();
    }

	/// <summary>
	/// A runner never takes the normal pass reaction. It switches to MISSED, which banks the
	/// remaining run time as bonus time.
	/// </summary>
	public void ReactToPass(bool correct)
	{
        cPathManager.ePathDirection direction = m_MasterManager.m_PathManager.GetStepDirection();

        if(m_bRunner)
        {
            SetRunnerState(eRunnerState.MISSED);
            return;
        }

		switch(m_Type)
		{
            //Strafing/Stealing
            case eType.ENEMY:
            {
				if(correct)
				{
                    // A correct pass past a defender slides it back 6 units along local z over 0.5
                    // s with the run clip, then frees it.
                    m_CurrentPosition = m_Parent.transform.localPosition;
                    m_TargetPosition = m_CurrentPosition - new Vector3(0, 0, 6);
					m_TransitionLength = 0.5f;
                    PlayAnim(eAnims.ENEMY_RUNNER_ANIM, false, 0.2f);
                    m_bFreeAfterMovement = true;
				}
				else
				{
					// A wrong pass sends the ball to this defender's marker.
					m_MasterManager.m_BallManager.SetMarker(m_BallMarker, 0.25f, 1.0f);
                    PlayAnim(eAnims.DRIBBLE_FORWARDS);
				}
                break;
            }

            //Players, teammates
            case eType.PLAYER:
            {
                if(correct)
                {
                    // A correct pass to a teammate turns it from its current yaw to 180 over 0.2
                    // s, after a 0.25 s delay that matches the ball marker's delay. It also
                    // returns the above-head number and lights the fire effect.
                    m_CurrentRotation = m_Parent.transform.eulerAngles.y;
                    m_TargetRotation = 180.0f;
                    m_TransitionLength = 0.2f;
                    PlayAnim(eAnims.DRIBBLE_FORWARDS);

                    m_TransitionDelay = 0.25f;
                    m_MasterManager.m_BallManager.SetMarker(m_BallMarker, m_TransitionDelay, 1.0f);
                    GiveBackAboveNumber();

                    ActivateFireEffect();
                }
                else
                {
                    m_CurrentPosition = m_Parent.transform.localPosition;
                    // Subtracting -8 on z moves the teammate 8 units forward along local z over
                    // 0.4 s before it is freed.
                    m_TargetPosition = m_CurrentPosition - new Vector3(direction == cPathManager.ePathDirection.LEFT ? 0 : 0, 0, -8);
                    m_TransitionLength = 0.4f;
                    PlayAnim(eAnims.DRIBBLE_FORWARDS);

                    m_bFreeAfterMovement = true;
                    GiveBackAboveNumber();
                }

                break;
            }
		}
	}

    /// <summary>
    /// Drifts the passer 1 unit back along local z over 0.5 s, then frees it when the transition
    /// completes. No clip is changed.
    /// </summary>
    public void AfterPassingBall()
    {
        m_CurrentPosition = m_Parent.transform.localPosition;
        m_TargetPosition = m_CurrentPosition - new Vector3(0, 0, 1);
        m_TransitionLength = 0.5f;

        m_bFreeAfterMovement = true;
    }

	/// <summary>
	/// Brings the object back to its unassigned state. Deactivating m_Parent also disables this
	/// child component, so OnDisable runs before the resets below. The runner flag is left for
	/// Initialise to clear.
	/// </summary>
	public void FreeObstacle()
	{
		m_Animations.Stop();
		m_Parent.gameObject.SetActive(false);
		m_TransitionLength = 0.0f;
		m_TransitionTimer = 0.0f;
		m_TargetPosition = m_CurrentPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_CurrentRotation = m_TargetRotation = 0.0f;
		m_TransitionDelay = 0.0f;
		// Applies the reset yaw of 0 right away, with the same -90 x used by the transition code.
		m_Parent.transform.localEulerAngles = new Vector3(-90.0f, m_CurrentRotation, 0.0f);
        m_ShootingAnimState = eShootingAnimState.NONE;
        m_bFreeAfterMovement = false;
        m_Idling = false;
        m_ShootingIdling = false;
        m_ShootingIdlingTimer = 0.0f;
        m_Idling = false;
        m_IdlingTimer = 0.0f;
        m_ShotNeedsLerping = false;
        m_fRunnerTimer = 0.0f;
        m_fRunnerMaxTimer = 0.0f;
        SetLookAtTransform();
        ActivateCollision(false);
        RemoveShootingPosMarker();
        m_iRoundIndex = -1;
        if(m_CharacterNumber)
            m_CharacterNumber.GiveNumberBack();

        DeactivateFireEffect();

        GiveBackAboveNumber();

        // Called last, after every field has been reset.
        m_ObstaclesManager.RemoveObstacle(this);

    }

    /// <summary>
    /// Enemies take the colour manager's enemy team colour and the enemy character's shirt. Players
    /// take both from the equipped character. Skin and hair are random on every call, so calling
    /// again re-rolls them.
    /// </summary>
    public void SetTeamColours()
    {
        if(m_CharacterColours == null)
            return;

        cColoursManager colourMan = m_MasterManager.m_ColoursManager;
        cTeamColours teamCol = null;
        Material shirt = null;

        if(m_Type == eType.ENEMY)
        {
            teamCol = colourMan.GetEnemyTeamColour();
            shirt = m_MasterManager.m_CharacterManager.m_EnemyCharacter.m_ShirtMaterial;
        }
        else if(m_Type == eType.PLAYER)
        {
            teamCol = m_MasterManager.m_CharacterManager.m_EquippedCharacter.m_TeamColours;
            shirt = m_MasterManager.m_CharacterManager.m_EquippedCharacter.m_ShirtMaterial;
      
        }

        Color skinTone = colourMan.GetRandomSkinColour();
        Color hairColour = colourMan.GetRandomHairColour();
        m_CharacterColours.UpdateColours(shirt, teamCol, skinTone, hairColour);
    }

    /// <summary>
    /// Replaces the visible model and rebuilds every reference that depends on it. It leaves
    /// m_Parent inactive whatever its state was before the call.
    /// </summary>
    public void SwitchModel(GameObject model)
    {
        //Initialises all of the components required!

        //Instantiate new model and parent to the transform
        GameObject newModel = GameObject.Instantiate(model);
        // The new model sits at m_Parent's origin with a fixed local rotation of (-90, 180, 0).
        newModel.transform.SetParent(m_Parent);
        newModel.transform.localPosition = default(Vector3);
        newModel.transform.localEulerAngles = new Vector3(-90f, 180f, 0f);

        //Move all children from the reference model into the animator/parent
        GameObject newAnimator = GameObject.Instantiate(m_ObstaclesManager.m_AnimationTemplate);
        // All the model's children are moved under a fresh animation template, and the template is
        // put under the model. The Animation component therefore drives the same bones. A copy of
        // the child list is walked, as each move changes it.
        foreach (Transform child in newModel.transform.Cast<Transform>().ToArray())
        {
            child.transform.SetParent(newAnimator.transform);
        }
        // Once the template holds the bones, it is placed back under the model instance.
        newAnimator.transform.SetParent(newModel.transform);     //Set as child of instantiated model

        //Make sure the character is showing
        m_Parent.gameObject.SetActive(true);

        //Destroy the original model
        if(m_CharacterInstance != null)
        {
            // The old instance's number is returned before the instance is destroyed.
            if (m_CharacterNumber)
                m_CharacterNumber.GiveNumberBack();
            Destroy(m_CharacterInstance);
            m_CharacterInstance = null;
        }

        //Get the animations from the new model
        m_CharacterInstance = newModel;
        // Later PlayAnim calls use this component, and its transform is zeroed under the model.
        m_Animations = newModel.GetComponentInChildren<Animation>();
        m_Animations.transform.localPosition = new Vector3(0, 0, 0);
        m_Animations.transform.localEulerAngles = new Vector3(0, 0, 0);

        //Update the references for the new model
        m_CharacterNumber = newModel.GetComponentInChildren<cCharacterNumbers>();
        m_CharacterColours = newModel.GetComponentInChildren<cCharacterColours>();
        // Colours are applied before the number, because ChooseRandomNumber reads the colour
        // component's number colour.
        if(m_CharacterColours)
            SetTeamColours();

        if (m_CharacterNumber)
            m_CharacterNumber.ChooseRandomNumber(m_CharacterColours.m_NumberColour);

        // Re-scans for the ball marker, feet and collider under the new model.
        UpdateReferences();

        m_Parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Colours depend on the type, so they are re-applied each time it changes.
    /// </summary>
    public void SetType(eType type)
    {
        m_Type = type;

        //Update colours
        SetTeamColours();
    }

	/// <summary>
	/// Resolves the ID to a clip name and plays it through the private overload. Every call ends
	/// idle mode.
	/// </summary>
	public void PlayAnim(eAnims anim, bool queued = false, float crossFade = 0.0f)
	{
		switch (anim)
		{
			case eAnims.DRIBBLE_BACKWARDS:
			{
				PlayAnim("bball_player_run_backwards", queued, crossFade);
				break;
			}
			case eAnims.DRIBBLE_FORWARDS:
			{
                cCharacterManager.eCharacterRunType runType = cCharacterManager.eCharacterRunType.RUN_1;
                // When only one run is allowed, every character uses RUN_1. Otherwise the enemy
                // character's or the equipped character's run type applies. A run type without a
                // case plays nothing.
                if(!m_MasterManager.m_CharacterManager.m_bAllowOnlyOneRun)
                {
                    if(m_Type == eType.ENEMY)
                    {
                        runType = m_MasterManager.m_CharacterManager.m_EnemyCharacter.m_RunType;
                    }
                    else if(m_Type == eType.PLAYER)
                    {
                        runType = m_MasterManager.m_CharacterManager.m_EquippedCharacter.m_RunType;
                    }
                }

                switch(runType)
                {
                    case cCharacterManager.eCharacterRunType.RUN_1:
                    {
					    PlayAnim("bball_player_run", queued, crossFade);
                        break;
                    }

                    case cCharacterManager.eCharacterRunType.RUN_2:
                    {
					    PlayAnim("bball_player_run_2", queued, crossFade);
                        break;
                    }

                    case cCharacterManager.eCharacterRunType.RUN_3:
                    {
					    PlayAnim("bball_player_run_3", queued, crossFade);
                        break;
                    }

                    case cCharacterManager.eCharacterRunType.RUN_4:
                    {
					    PlayAnim("bball_player_run_4", queued, crossFade);
                        break;
                    }
                    
                    case cCharacterManager.eCharacterRunType.RUN_5_NOT_USED:
                    {
					    PlayAnim("bball_player_run_5", queued, crossFade);
                        break;
                    }

                    case cCharacterManager.eCharacterRunType.RUN_6:
                    {
					    PlayAnim("bball_player_run_6", queued, crossFade);
                        break;
                    }

                    case cCharacterManager.eCharacterRunType.RUN_7_NOT_USED:
                    {
					    PlayAnim("bball_player_run_7", queued, crossFade);
                        break;
                    }
                }
				
				break;
			}
			case eAnims.PASS_LEFT:
			{
				PlayAnim("bball_player_pass_left", queued, crossFade);
				break;
			}
			case eAnims.PASS_RIGHT:
			{
				PlayAnim("bball_player_pass_right", queued, crossFade);
				break;
			}
			case eAnims.BEGIN_DRIBBLING:
			{
				// BEGIN_DRIBBLING ignores the caller's queued and cross-fade arguments. It plays
				// the idle-to-run clip, then queues the run with a 0.2 s cross-fade.
				PlayAnim("bball_player_idle_to_run", false, 0.2f);
                PlayAnim(eAnims.DRIBBLE_FORWARDS, true, 0.2f);
				break;
			}
            case eAnims.SHOOTING_IDLE:
			{
                PlayAnim("bball_player_shoot_idle", false, 0.25f);
				break;
			}
           	case eAnims.TEAMMATE_SHOOTING_IDLE:
			{
                PlayAnim("bball_team_idle", false, 0.25f);
				break;
			}

            case eAnims.ENEMY_SHOOTING_IDLE:
			{
                PlayAnim("bball_defender_idle", false, 0.25f);
				break;
			}

            case eAnims.ENEMY_RUNNER_ANIM:
            {
                PlayAnim("bball_defender_run_forward", queued, crossFade);
                break;
            }

            case eAnims.ENEMY_RUN_COLLIDE:
            {
                PlayAnim("bball_defender_run_forward_grabball", false, 0.2f);
                break;
            }

            case eAnims.PLAYER_DISPOSSESSED:
            {
                PlayAnim("bball_player_run_dispossessed", false, 0.2f);
                break;
            }
		}

        // Only this enum overload ends idling. The string overload leaves m_Idling alone, which
        // lets SetIdling and the fidgets play clips without cancelling themselves.
        SetIdling(false);
	}



	public Transform GetBallMarker()
	{
		return m_BallMarker;
	}

    /// <summary>
    /// Entering idle schedules the first fidget 3 s later and starts the idle clip with no
    /// cross-fade. Leaving it zeroes the timer, so UpdateIdle stays inert.
    /// </summary>
    public void SetIdling(bool idle)
    {
        m_Idling = idle;
        if (idle)
        {
            m_IdlingTimer = 3.0f;
            PlayAnim("bball_player_idle");
        }
        else
        {
            m_IdlingTimer = 0.0f;
        }
    }

    /// <summary>
    /// Enemies loop the defender idle and players the team idle, both with a 0.25 s cross-fade. The
    /// first fidget is due after 3 s.
    /// </summary>
    public void SetShootingIdling(bool idle)
    {
        m_ShootingIdling = idle;
        if (idle)
        {
            m_ShootingIdlingTimer = 3.0f;
           	if(m_Type == eType.ENEMY)
                PlayAnim("bball_defender_idle", false, 0.25f);
            else
                PlayAnim("bball_team_idle", false, 0.25f);
        }
        else
        {
            m_ShootingIdlingTimer = 0.0f;
        }
    }

    public void SetShootingPosMarker(cShootingPosition shootingPos)
    {
        m_ShootingPosMarker = shootingPos;
    }

    public void RemoveShootingPosMarker()
    {
        m_ShootingPosMarker = null;
    }
    
    /// <summary>
    /// The start yaw comes from the live transform. The target is adjusted so the lerp turns by at
    /// most 180 degrees. For example, current 350 and target 10 gives -340, which is below -180, so
    /// the target becomes 370 and the lerp turns 20 degrees. The timer restarts, so any pending
    /// position lerp also restarts.
    /// </summary>
    public void SetTargetRotation(float target, float time)
    {
        //Set the current rotation first!
        m_CurrentRotation = m_Parent.transform.eulerAngles.y;

        // Only values beyond ±360 are wrapped. Values between -360 and 360 pass through unchanged.
        if(target > 360.0f)
            target %= 360.0f;

        if(target < -360.0f)
        {
            //Modulo
            target = ((target % 360.0f) + 360.0f) % 360.0f;
        }

        if(target - m_CurrentRotation > 180.0f)
        {
            target = -360.0f + target;
        }
        else if(target - m_CurrentRotation < -180.0f)
        {
            target = 360.0f + target;
        }

        m_TargetRotation = target;
        m_TransitionLength = time;
        m_TransitionTimer = 0.0f;
    }

    /// <summary>
    /// Calling with no arguments clears the look-at. The shooting entry points do this so the
    /// per-frame LookAt in Update stops overriding their rotation lerp.
    /// </summary>
    public void SetLookAtTransform(Transform trans = null, Vector3 offset = default(Vector3))
    {
        m_LookAtTransform = trans;
        m_LookAtOffset = offset;
    }

    /// <summary>
    /// A golden shot scores as GOLD, otherwise as GREEN. The throw clip is picked at random, and
    /// the ball is flown to the hoop after the clip.
    /// </summary>
    public void ShootAtNet(bool GoldenShot = false)
    {
        SetShootingIdling(false);
        m_ShootingType = GoldenShot ? eShootingType.GOLD : eShootingType.GREEN;
        SetLookAtTransform();
        m_ShootingAnim = Random3PointerShootAnim();
        m_ShotNeedsLerping = true;

        SetShootingAnimState(eShootingAnimState.ROTATE_TO_NET);
    }

    /// <summary>
    /// Uses the first shoot clip and FAIL, so LERP_BALL sends the ball to the miss position.
    /// </summary>
    public void ShootAtNetAndMiss()
    {
        SetShootingIdling(false);
        m_ShootingType = eShootingType.FAIL;
        SetLookAtTransform();
        m_ShootingAnim = "bball_player_shoot";
        m_ShotNeedsLerping = true;

        SetShootingAnimState(eShootingAnimState.ROTATE_TO_NET);
    }

    /// <summary>
    /// The state is set before the rotation, because the ROTATE_FOR_ANIM entry does nothing. Update
    /// then waits for the 0.25 s turn to finish. The camera animation, if any, plays once when
    /// BEGIN_SHOOT_ANIM starts. The ball is not flown.
    /// </summary>
    public void StartFancyScoringAnim(float rotation, string anim, string camAnim = null)
    {
        SetShootingIdling(false);
        m_ShootingType = eShootingType.GREEN;
        SetLookAtTransform();
        SetShootingAnimState(eShootingAnimState.ROTATE_FOR_ANIM);
        SetTargetRotation(rotation, 0.25f);
        m_ShootingAnim = anim;
        m_ShotNeedsLerping = false;
        m_ShootingCamAnim = camAnim;
    }
   
    /// <summary>
    /// Same as the fancy animation but on the enemy path. After the turn, the clip plays for its
    /// full length and the state returns to NONE.
    /// </summary>
    public void StartDefenderAnim(float rotation, string anim)
    {
        SetShootingIdling(false);
        SetLookAtTransform();
        SetShootingAnimState(eShootingAnimState.ROTATE_FOR_ANIM_ENEMY);
        SetTargetRotation(rotation, 0.25f);
        m_ShootingAnim = anim;
        m_ShotNeedsLerping = false;
    }

    /// <summary>
    /// Stores the state and runs its entry action once. UpdateShootingAnimState performs the
    /// per-frame checks that lead to the next call.
    /// </summary>
    public void SetShootingAnimState(eShootingAnimState state)
    {
        m_ShootingAnimState = state;

        switch(m_ShootingAnimState)
        {
            case eShootingAnimState.ROTATE_TO_NET:
            {
                //Spin round to face the net (lookat)

                //Calculate target rotation from lookat
                Transform lookAtTransform = m_MasterManager.m_ShootingManager.m_HoopPosition;
                // The target yaw is the yaw of the direction from m_Parent to the hoop plus 180.
                // For example, a hoop straight along +z gives a yaw of 0, so the target is 180.
                Quaternion quatAngle = Quaternion.LookRotation(lookAtTransform.position - m_Parent.transform.position);
                
                Vector3 cachedAngle = quatAngle.eulerAngles;
                cachedAngle.x = 270.0f;
                cachedAngle.y += 180.0f;

                SetTargetRotation(cachedAngle.y, 0.25f);

                //Then play the throw animation after transitioning rotation
                
                break;
            }

            case eShootingAnimState.ROTATE_FOR_ANIM:
            case eShootingAnimState.ROTATE_FOR_ANIM_ENEMY:
            {
                break;
            }
                

            case eShootingAnimState.BEGIN_SHOOT_ANIM_ENEMY:
            {
                PlayAnim(m_ShootingAnim, false, 0.1f);
                // The countdown is the clip's full length, and reaching zero moves the state to
                // NONE.
                m_fShootingAnimTimer = m_Animations.GetClip(m_ShootingAnim).length;
                break;
            }

            case eShootingAnimState.BEGIN_SHOOT_ANIM:
            {
                PlayAnim(m_ShootingAnim, false, 0.1f);

                // The camera animation is cleared after one use, so a later shot does not replay
                // it.
                if(m_ShootingCamAnim != null)
                {
                    m_MasterManager.m_CameraManager.PlayShootingAnim(m_ShootingCamAnim);
                    m_ShootingCamAnim = null;
                }

                if(m_ShootingType == eShootingType.GREEN)
                {
                    //Play hoop anim
                    m_MasterManager.m_ShootingManager.PlayHoopAnim();
                }

                // Both branches leave the timer at zero, so the countdown in
                // UpdateShootingAnimState does not run. This state is left through
                // Release3PointerBall, which leads to LERP_BALL, or through another direct
                // SetShootingAnimState call.
                if(m_ShotNeedsLerping)
                {
                    m_fShootingAnimTimer = 0.0f;
                }
                else
                {
                    //Wait to finish animating
                    m_fShootingAnimTimer = 0.0f;
                }

                break;
            }

            case eShootingAnimState.LERP_BALL:
            {
                // A missed shot flies the ball to the shooting manager's miss position. GOLD and
                // GREEN shots fly it to the hoop and start the gold score effect.
                if(m_ShootingType == eShootingType.FAIL)
                {
                    //Lerp to the spot where the ball should miss and enable gravity
                    Transform trans = m_MasterManager.m_ShootingManager.GetMissPosition();
                    m_MasterManager.m_BallManager.SetMarker(trans, 1.0f, 4.0f, true);
                }
                else
                {
                    //Lerp into the hoop and then play special hoop anims
                    Transform trans = m_MasterManager.m_ShootingManager.m_HoopPosition;
                    m_MasterManager.m_BallManager.SetMarker(trans, 1.0f, 3.0f, true);
                    m_MasterManager.m_BallManager.ActivateGoldScoreEffect();
                }
                break;
            }

            case eShootingAnimState.FINISHED_LERPING:
            {
                Animator textAnimator = null;
                // Message triggers fire only when the game text page is active. Otherwise
                // textAnimator stays null.
                if(m_MasterManager.m_UIMAnager.IsPageActive(cPage.ePage.GAME_TEXT))
                {
                    textAnimator = m_MasterManager.m_UIMAnager.GetPageAnimator(cPage.ePage.GAME_TEXT);
                }

                switch(m_ShootingType)
                {
                    case eShootingType.GOLD:
                    {
                        // A gold shot releases the ball to gravity, awards GOLD_SHOT and queues a
                        // celebration after the shot clip.
                        m_MasterManager.m_BallManager.RemoveMarker();

                        m_MasterManager.m_BallManager.ActivateGravity(true);
                        m_MasterManager.m_ShootingManager.ActivateHoopCollisionWithDelay();
                        m_MasterManager.m_ShootingManager.PlayHoopAnim3Pointer();
                        m_MasterManager.m_ScoreManager.AddPoints(cScoreManager.eScoreType.GOLD_SHOT);

                        cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.CROWD_CHEER, null, true);
                        QueueCelebrationAnim();

                        if(textAnimator)
                        {
                            textAnimator.SetTrigger("ThreePointMessage");
                        }

                        break;
                    }
                    case eShootingType.GREEN:
                    {
                        // A green shot resets the multiplier, puts out the fire effects and awards
                        // GREEN_SHOT.
                        m_MasterManager.m_MultiplierManager.ResetMultiplier();
                        if(m_CharacterColours)
                        {
                            m_CharacterColours.TurnOffFire();
                        }

                        m_MasterManager.m_ParticlesManager.StopAllStationaryFire();

                        m_MasterManager.m_ScoreManager.AddPoints(cScoreManager.eScoreType.GREEN_SHOT);

                        m_MasterManager.m_ShootingManager.ActivateHoopCollisionWithDelay();

                        if(textAnimator)
                        {
                            textAnimator.SetTrigger("DunkMessage");
                        }
                        break;
                    }
                    case eShootingType.FAIL:
                    {
                        // A miss drops the ball under gravity, resets the multiplier, puts out the
                        // fire effects and queues a sad clip.
                        cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.CROWD_GROAN, null, true);
                        m_MasterManager.m_BallManager.RemoveMarker();
                        m_MasterManager.m_BallManager.ActivateGravity(true);
                        m_MasterManager.m_MultiplierManager.ResetMultiplier();
                        if(m_CharacterColours)
                        {
                            m_CharacterColours.TurnOffFire();
                        }

                        m_MasterManager.m_ParticlesManager.StopAllStationaryFire();
                        
                        QueueSadAnim();

                        if(textAnimator)
                        {
                            textAnimator.SetTrigger("MissedMessage");
                        }
                        break;
                    }
                }
               
                break;
            }

            case eShootingAnimState.NONE:
            {
                break;
            }
        }
    }

    /// <summary>
    /// Called from Update only while the run manager is SHOOTING and the character is neither
    /// idling nor a runner.
    /// </summary>
    public void UpdateShootingAnimState()
    {
        switch(m_ShootingAnimState)
        {
            case eShootingAnimState.ROTATE_TO_NET:
            case eShootingAnimState.ROTATE_FOR_ANIM:
            case eShootingAnimState.ROTATE_FOR_ANIM_ENEMY:
            {
                // Start and target yaw become equal only when the transition in Update completes
                // and rebases both, so the state waits out the 0.25 s turn.
                if(m_TargetRotation == m_CurrentRotation)
                {
                    SetShootingAnimState(m_ShootingAnimState == eShootingAnimState.ROTATE_FOR_ANIM_ENEMY ? eShootingAnimState.BEGIN_SHOOT_ANIM_ENEMY : eShootingAnimState.BEGIN_SHOOT_ANIM);
                }
                break;
            }

            case eShootingAnimState.BEGIN_SHOOT_ANIM_ENEMY:
            {
                // Counts down the clip length set on entry, then returns the defender to NONE.
                if(m_fShootingAnimTimer > 0.0f)
                {
                    m_fShootingAnimTimer -= Time.deltaTime;

                    if(m_fShootingAnimTimer <= 0.0f)
                    {
                        SetShootingAnimState(eShootingAnimState.NONE);
                    }
                }
                break;
            }

            case eShootingAnimState.BEGIN_SHOOT_ANIM:
            {
                // Only runs when the timer is positive. BEGIN_SHOOT_ANIM's entry sets zero, so
                // this is inert unless the timer is set elsewhere.
                if(m_fShootingAnimTimer > 0.0f)
                {
                    m_fShootingAnimTimer -= Time.deltaTime;

                    if(m_fShootingAnimTimer <= 0.0f)
                    {
                        m_fShootingAnimTimer = 0.0f;

                        //Should we wait for an animation to finish?
                        if(m_ShotNeedsLerping)
                        {
                            SetShootingAnimState(eShootingAnimState.LERP_BALL);
                        }
                        else
                        {
                            //Wait to finish animating
                            SetShootingAnimState(eShootingAnimState.FINISHED_LERPING);
                        }
                    }
                }
                break;
            }

            case eShootingAnimState.LERP_BALL:
            {
                // Waits for the ball manager to finish flying the ball before scoring.
                if(!m_MasterManager.m_BallManager.IsLerping())
                {
                    SetShootingAnimState(eShootingAnimState.FINISHED_LERPING);
                }
                break;
            }

            case eShootingAnimState.FINISHED_LERPING:
            {
                //Leave me alone until we need somewhere!
                break;
            }

            case eShootingAnimState.NONE:
            {
                //Leave me alone until we need somewhere!
                break;
            }
        }
    }

    public void QueueCelebrationAnim()
    {
        // Gives 0 to 2, because the integer upper bound is excluded. The clip is queued behind the
        // current one.
        int rand = Random.Range(0, 3);

        switch(rand)
        {
            case 0:
            {
                PlayAnim("bball_player_celebrate_1", true, 0.1f);
                break;
            }

            case 1:
            {
                PlayAnim("bball_player_celebrate_2", true, 0.1f);
                break;
            }

            case 2:
            {
                PlayAnim("bball_player_celebrate_3", true, 0.1f);
                break;
            }
        }
    }

    public void PlayRandomTeammateCelebration()
    {
        // Gives 0 or 1, and the clip cross-fades in at once instead of queuing.
        int rand = Random.Range(0, 2);

        switch(rand)
        {
            case 0:
            {
                PlayAnim("bball_team_celebrate_1", false, 0.2f);
                break;
            }

            case 1:
            {
                PlayAnim("bball_team_celebrate_2", false, 0.2f);
                break;
            }
        }
    }

    public void QueueSadAnim()
    {
        // Gives 0 to 2, and the clip is queued behind the current one.
        int rand = Random.Range(0, 3);

        switch(rand)
        {
            case 0:
            {
                PlayAnim("bball_player_missed_1", true, 0.1f);
                break;
            }

            case 1:
            {
                PlayAnim("bball_player_missed_2", true, 0.1f);
                break;
            }

            case 2:
            {
                PlayAnim("bball_player_missed_3", true, 0.1f);
                break;
            }
        }
    }

    /// <summary>
    /// Finds the Animation lazily under m_CharacterInstance, which must then be non-null. The
    /// queued and cross-fade arguments choose among CrossFadeQueued, PlayQueued, CrossFade and
    /// Play.
    /// </summary>
    private void PlayAnim(string AnimName, bool queued = false, float crossFade = 0.0f)
    {  
        if(m_Animations == null)
        {
            m_Animations = m_CharacterInstance.GetComponentInChildren<Animation>();
            m_Animations.transform.localPosition = new Vector3(0, 0, 0);
            m_Animations.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        if(m_Animations == null)
        {
            Debug.LogError("m_Animations is null");
            return;
        }

		if(queued)
		{
			if(crossFade > 0.0f)
			{
				m_Animations.CrossFadeQueued(AnimName, crossFade);
			}
			else
			{
				m_Animations.PlayQueued(AnimName);
			}
		}
		else
		{
			if(crossFade > 0.0f)
			{
				m_Animations.CrossFade(AnimName, crossFade);
			}
			else
			{
				m_Animations.Play(AnimName);
			}
		}
    }

    public eShootingAnimState GetShootingAnimState()
    {
        return m_ShootingAnimState;
    }

    public Transform GetLeftFoot()
    {
        return m_LeftFoot;
    }

    public Transform GetRightFoot()
    {
        return m_RightFoot;
    }

    /// <summary>
    /// From here on, Update runs only UpdateRunner for this character until Initialise clears the
    /// flag.
    /// </summary>
    public void SetAsRunner()
    {
        PlayAnim(eAnims.ENEMY_RUNNER_ANIM, false, 0.2f);
        m_bRunner = true;
        SetRunnerState(eRunnerState.RUNNING);
    }

    public void SetRunnerState(eRunnerState state, bool force = false)
    {
        m_RunnerState = state;

        switch(m_RunnerState)
        {
            case eRunnerState.RUNNING:
            {
                // The chase target is 2 units ahead of the current player along local z, or 3
                // during the defender tutorial. The leg's duration is a random value from the
                // difficulty manager.
                m_RunnerDestination = m_ObstaclesManager.m_CurrentPlayer.m_Parent.transform.localPosition + new Vector3(0.0f, 0.0f, 2.0f);
                
                if(m_MasterManager.m_TutorialManager.IsTutorialActive(cTutorialManager.eTutorialIndex.DEFENDER))
                {
                    m_RunnerDestination += new Vector3(0.0f, 0.0f, 1.0f);
                }

                m_CurrentPosition = m_Parent.transform.localPosition;

                m_fRunnerTimer = 0.0f;

                m_fRunnerMaxTimer = m_MasterManager.m_DifficultyManager.GetRandomRunnerTime();
                break;
            }

            case eRunnerState.STEALING:
            {
                // The steal target is 1 unit behind the player's transition start. The run manager
                // is told, the grab clip plays, and the player plays its dispossessed clip. The
                // leg lasts 0.5 s.
                m_RunnerDestination = m_ObstaclesManager.m_CurrentPlayer.m_CurrentPosition - new Vector3(0.0f, 0.0f, 1f);
                m_CurrentPosition = m_Parent.transform.localPosition;

                m_MasterManager.m_RunManager.RunningDefenderWon(m_Parent.transform.position);

                PlayAnim(eAnims.ENEMY_RUN_COLLIDE);
                PlayAnim(eAnims.DRIBBLE_FORWARDS, true, 0.2f);
                m_ObstaclesManager.m_CurrentPlayer.PlayAnim(eAnims.PLAYER_DISPOSSESSED);
                m_ObstaclesManager.m_CurrentPlayer.PlayAnim(eAnims.ENEMY_RUNNER_ANIM, true, 0.2f);

                m_fRunnerTimer = 0.0f;
                m_fRunnerMaxTimer = 0.5f;

                break;
            }

            case eRunnerState.STOLEN:
            {
                m_MasterManager.m_ParticlesManager.StopAllFire();
                // The ball jumps to this defender's marker with no delay. The current player's
                // transition fields are written directly, so its own Update moves it 10 units
                // along z over 1 s.
                m_MasterManager.m_BallManager.SetMarker(GetBallMarker(), 0.0f, 1.0f);

                m_ObstaclesManager.m_CurrentPlayer.m_TargetPosition = m_ObstaclesManager.m_CurrentPlayer.m_CurrentPosition + new Vector3(0.0f, 0.0f, 10.0f);
                m_ObstaclesManager.m_CurrentPlayer.m_TransitionLength = 1.0f;
                m_fRunnerTimer = 0.0f;
                m_fRunnerMaxTimer = 1.5f;

                break;
            }

            case eRunnerState.MISSED:
            {
                // The unused part of the leg becomes bonus time. For example, a 3 s leg missed
                // after 1.2 s adds 1.8 s.
                m_MasterManager.m_TimeManager.AddRunnerBonusTime(m_fRunnerMaxTimer - m_fRunnerTimer);
                break;
            }

            case eRunnerState.FREEUP:
            {
                FreeObstacle();
                break;
            }

            case eRunnerState.NONE:
            {
                break;
            }

            case eRunnerState.TUTORIAL_HALT:
            {
                // The tutorial manager enters its showing state. The arrow appears at this
                // transform's world position only if the defender tutorial is still active.
                m_MasterManager.m_TutorialManager.SetDefenderState(cTutorialManager.eDefenderState.SHOWING);

                if( cMasterManager.GetInstance().m_TutorialManager.IsTutorialActive(
                    cTutorialManager.eTutorialIndex.DEFENDER))
                {
                    cMasterManager.GetInstance().m_AbovePlayerNumberManager.ShowTutorialArrow(transform.position);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Runner movement freezes unless the game state is RUNNING and no ad is showing. The timers do
    /// not advance while frozen.
    /// </summary>
    private void UpdateRunner()
    {
        if(cMasterManager.GetInstance().m_GameManager.m_State != cGameManager.eState.RUNNING)
            return;

        if(AdFrameworkManager.GetInstance().IsActive())
            return;
        
        switch(m_RunnerState)
        {
            case eRunnerState.RUNNING:
            {
                // The chase advances only while the time manager reports time left.
                if(m_MasterManager.m_TimeManager.GetTime() > 0.0f)
                {
                    //After running, steal
                    if(m_MasterManager.m_TutorialManager.IsTutorialActive(cTutorialManager.eTutorialIndex.DEFENDER))
                    {
                        //Wait until this transition has started
                        RunningTimeStateCheck(eRunnerState.TUTORIAL_HALT);
                    }
                    else
                    {
                        RunningTimeStateCheck(eRunnerState.STEALING);
                    }
                }
                break;
            }

            case eRunnerState.STEALING:
            {
                //After stealing, freeze running forward
                RunningTimeStateCheck(eRunnerState.NONE);
                break;
            }
            case eRunnerState.STOLEN:
            {
                RunningTimeStateCheck(eRunnerState.NONE);
                break;
            }

            case eRunnerState.MISSED:
            {
                //After missing, freeze running forward and allow to wander off
                RunningTimeStateCheck(eRunnerState.FREEUP, m_fRunnerMaxTimer > 2f);
                break;
            }

            case eRunnerState.FREEUP:
            {
                //I'm free! :D

                break;
            }

            case eRunnerState.NONE:
            {
                break;
            }

            case eRunnerState.TUTORIAL_HALT:
            {
                break;
            }
        }
    }

    private void RunningTimeStateCheck(eRunnerState nextState, bool fast = false)
    {
        // The lerp factor is elapsed time over leg duration, capped at 1. For example, 1 s of a 2
        // s leg puts the parent halfway between start and destination.
        float t = Mathf.Min(1.0f, m_fRunnerTimer / m_fRunnerMaxTimer);
        transform.parent.localPosition = Vector3.Lerp(m_CurrentPosition, m_RunnerDestination, t);

        //After running, steal
        if(t >= 1.0f)
        {
            // The next state is entered on the frame the destination is reached. Its entry may
            // reset m_fRunnerTimer, and that reset timer still receives this frame's increment
            // below.
            SetRunnerState(nextState);
        }

        if (fast)
        {
            m_fRunnerTimer += Time.deltaTime * 3f;
        }
        else
        {
            m_fRunnerTimer += Time.deltaTime;
        }
        
    }

    private void GiveBackAboveNumber()
    {
        m_MasterManager.m_AbovePlayerNumberManager.TakeBackNumber(m_AboveNumberIndex);
        m_AboveNumberIndex = -1;
    }

    /// <summary>
    /// Lights fire only when the multiplier count is above 1 and the character has a colour
    /// component. Any earlier particle is Reset first, so at most one particle is tracked.
    /// </summary>
    public void ActivateFireEffect()
    {
        if(m_CharacterColours)
        {
            //Fire, fire!
            if(m_MasterManager.m_MultiplierManager.GetMultiplierCount() > 1)
            {
                m_CharacterColours.SetOnFire();

                //Set off fire particle effect!
                if (m_CurrentFireParticle)
                {
                    m_CurrentFireParticle.Reset();
                    m_CurrentFireParticle = null;
                }

                // While shooting, the stationary fire effect is used. Otherwise the moving fire
                // effect is spawned at the character's position.
                bool bLowerZ = m_MasterManager.m_RunManager.GetState() == cRunManager.eState.SHOOTING;

                m_CurrentFireParticle = m_MasterManager.m_ParticlesManager.SetActive(bLowerZ ? cParticle.ePFX.ON_FIRE_STATIONARY : cParticle.ePFX.ON_FIRE, true, m_CharacterInstance.transform.position);
            }
        }
    }

    /// <summary>
    /// Without a colour component, nothing is turned off and any tracked particle is kept.
    /// </summary>
    public void DeactivateFireEffect()
    {
        if(m_CharacterColours)
        {
            //No fire :/
            m_CharacterColours.TurnOffFire();

            if (m_CurrentFireParticle)
            {
                m_CurrentFireParticle.Reset();
                m_CurrentFireParticle = null;
            }
        }
    }

    /// <summary>
    /// Disabling the Animation component freezes clips. The timers and lerps in Update are
    /// unaffected.
    /// </summary>
    public void Pause(bool pause)
    {
        m_Animations.enabled = !pause;
    }

    public bool IsAnimationPlaying()
    {
        return m_Animations.isPlaying;
    }

    public string Random3PointerShootAnim()
    {
        // Gives 0 to 4. A forced value from the shooting manager replaces it, and any value
        // outside 0 to 4 falls back to the first shoot clip.
        int rand = Random.Range(0, 5);

        //For debugging!
        cShootingManager.eForce3PointerAnim force = m_MasterManager.m_ShootingManager.m_Force3PointerAnim;
        if(force != cShootingManager.eForce3PointerAnim.NONE)
            rand = (int)force;
        
        switch(rand)
        {
            case 0: return "bball_player_shoot";
            case 1: return "bball_player_shoot_2";
            case 2: return "bball_player_shoot_3";
            case 3: return "bball_player_shoot_4";
            case 4: return "bball_player_shoot_5";

            default: return "bball_player_shoot";
        }
    }

    public void Release3PointerBall()
    {
        // Jumps to LERP_BALL from any current state, which is the way out of BEGIN_SHOOT_ANIM.
        SetShootingAnimState(eShootingAnimState.LERP_BALL);
    }

    public void ActivateCollision(bool active)
    {
        // Does nothing when UpdateReferences found no child named Collider.
        if(m_Collision)
        {
            m_Collision.enabled = active;
        }
    }

    public void ResetRunner()
    {
        if(m_bRunner)
        {
            // Puts the runner back at the start of its current leg. Re-entering RUNNING recomputes
            // the destination from the player and draws a new duration.
            m_Parent.transform.localPosition = m_CurrentPosition;
            SetRunnerState(eRunnerState.RUNNING, true);
        }
    }
}
