/*
 * Shows one saved player stat, either as an integer scaled into points or as a raw float.
 * UpdateText reads the stat from the player save on each enable, and on every frame when
 * m_AlwaysRefresh is set. The point values for passes, shots, levels and time bonus come from the
 * tweakables manager. They are copied in on Awake, on Start and whenever UpdateTweakables is
 * called. With sprites turned on, each character of the result is replaced by a TextMesh Pro
 * sprite tag.
 */
using System.Text;
using TMPro;
using UnityEngine;

//=================================================================
// This component allows you to display save data as float or int
//=================================================================
public class cDisplayStat : MonoBehaviour,ITweakable
{
    /// <summary>
    /// Cached player save; looked up on the first text update and kept afterwards.
    /// </summary>
    private cSaveDataComponent_Player   m_StatData;
    //=======================
    // Setup
    //=======================
    [Header("Setup")]
    public cSaveDataComponent_Player.eStatType    m_StatType;
    public cSaveDataComponent_Player.eStats       m_StatToDisplay;

    //============================
    // DISPLAY
    //============================
    public enum eStatDisplayType
    {
        INT,    //integer
        FLOAT   //float
    }
    public eStatDisplayType m_StatDisplayType;

    //=======================
    // display
    //=======================
    [Header("Display")]
    public TextMeshProUGUI  m_Text;


    //=======================
    // Refresh
    //=======================
    [Header("Refresh")]
    public bool             m_AlwaysRefresh = false;

    //=======================
    // Points
    //=======================
    int                     m_PointsPass            = 1;
    /// <summary>
    /// These point values, together with m_PointsPass above, are overwritten from the tweakables in
    /// Awake, so the initial values only matter before that.
    /// </summary>
    int                     m_PointsGoldShot        = 3;
    int                     m_PointsGreenShot       = 2;
    int                     m_PointsLevelComplete   = 10;
    int                     m_PointsTimeBonus       = 1;

    public bool             m_bUsingSprites = false;

    void Awake()
    {
        // Registering hands this component to the tweakables manager as an ITweakable; the
        // immediate call fills in the points before any text is drawn.
        cMasterManager.GetInstance().m_TweakablesManager.RegisterForTweakablesUpdate(this);
        UpdateTweakables();
    }

    void Start()
    {
        // Copied again in Start, after every Awake has run.
        UpdateTweakables();
    }

    void OnEnable()
    {
        UpdateText();
    }

    void Update()
    {
        if ( m_AlwaysRefresh )
        {
            UpdateText();
        }
    }

    private void UpdateText()
    {
        if (cMasterManager.GetInstance() == null)
        {
            return;
        }

        if(m_StatData == null)
        {
            m_StatData = cMasterManager.GetInstance().m_PlayerSave;
        }

        if ( m_StatData == null )
        {
            Debug.LogError("cSaveDataPlayerComponent could not be found" , gameObject);
            return;
        }

        if( m_Text == null )
        {
            m_Text = GetComponent<TextMeshProUGUI>();
            if ( m_Text == null )
            {
                Debug.LogError("Text Mesh Pro Component not attached", gameObject);
                return;
            }
        }


        // Any other display type leaves the previous text unchanged.
        switch( m_StatDisplayType )
        {
        case eStatDisplayType.INT:
            int value = m_StatData.GetStatAsInt(m_StatToDisplay,m_StatType);
            int multiplier = 1;
            // Stats that have a points value are multiplied by it; for example, 4 golden goals at
            // 3 points each show 12. Every other stat uses 1.
            switch( m_StatToDisplay )
            {
            default:
                multiplier = 1;
                break;
            case cSaveDataComponent_Player.eStats.PLAYER_PASSES:
                multiplier = m_PointsPass;
                break;
            case cSaveDataComponent_Player.eStats.GOLDEN_GOALS:
                multiplier = m_PointsGoldShot;
                break;
            case cSaveDataComponent_Player.eStats.GREEN_GOALS:
                multiplier = m_PointsGreenShot;
                break;
            case cSaveDataComponent_Player.eStats.TIME_LEFT:
                multiplier = m_PointsTimeBonus;
                break;
            case cSaveDataComponent_Player.eStats.LEVELS_COMPLETED:
                multiplier = m_PointsLevelComplete;
                break;
            }
            value = value * multiplier;
            m_Text.text = value.ToString();
            break;

        case eStatDisplayType.FLOAT:
            float floatVal = m_StatData.GetStatAsFloat(m_StatToDisplay,m_StatType);
            // The float uses the default ToString, with no fixed number of decimals.
            m_Text.text = floatVal.ToString();
            break;
        }

        if(m_bUsingSprites)
        {
            // Each character of the text becomes its own sprite tag; for example, "12" becomes
            // "<sprite=1><sprite=2>".
            int length = m_Text.text.Length;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                sb.Append("<sprite=");
                sb.Append(m_Text.text[i]);
                sb.Append(">");
            }
            m_Text.text = sb.ToString();
        }
    }

    /// <summary>
    /// ITweakable method that copies the five point values from the tweakables manager into this
    /// component.
    /// </summary>
    public void UpdateTweakables()
    {
        cTweakablesManager tweakables = cMasterManager.GetInstance().m_TweakablesManager;
        m_PointsPass = tweakables.m_PointsPass;
        m_PointsGoldShot = tweakables.m_PointsGoldShot;
        m_PointsGreenShot = tweakables.m_PointsGreenShot;
        m_PointsLevelComplete = tweakables.m_PointsLevelComplete;
        m_PointsTimeBonus = tweakables.m_PointsTimeBonus;
    }
}
