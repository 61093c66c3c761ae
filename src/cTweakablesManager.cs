/*
 * Holds the game's tunable values (scoring, time and token rewards, message thresholds, ads and
 * environment settings) and overwrites them from remote data. Awake keeps the object alive across
 * scene loads and hands it to cMasterManager. Start registers onRemoteDataProcessed under the name
 * "tweakables", and OnDestroy removes it. When that callback fires with the matching name, each
 * field is reread in labelled groups, and then every registered ITweakable is told to refresh.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ElneRex.RemoteData;

public class cTweakablesManager : MonoBehaviour
{
    /// <summary>
    /// The same name is used to register the callback and to filter incoming calls, so changing it
    /// here changes both.
    /// </summary>
    private const string m_RemoteCRCName = "tweakables";

    [Header("FF Message")]
    public int m_NumberOfRunsBeforeFFMessage;

    [Header("FF Button")]
    public bool m_ShowFFButton;

    [Header("Debug")]
    public bool m_bRepeatShooting = false;

    public float m_fSwipeMinimumLength = 10;

    [Header("Scoring")]
	public int m_PointsPass = 1;
	public int m_PointsGoldShot = 3;
	public int m_PointsGreenShot = 2;
	public int m_PointsLevelComplete = 10;
	public int m_PointsTimeBonus = 1;
	public float m_PointsTimeAmount = 0.1f;
	public float m_PointsMultiplierIncrease = 1f;
    public int m_NumberOfPostUpdateSessionsBeforeFFMessage =1;
    public int m_NumberOfSessionsBeforeFFMessage = 1;

    [Header("Time Rewards")]
    public float m_TimeRewardForGoldShot = 3;
    public float m_TimeRewardForGreenShot = 1;
    public float m_TimeRewardForPass = 0.5f;
    public float m_TimeRewardPerUnlockedCharacter = 0.1f;
    public float m_TimeRewardForContinue = 5;
    [Range(0, 1)]
    public float m_TimeRewardPercentageForDefender = 0.5f;

    [Header("Token Rewards")]
    public int m_TokenRewardGoldBand = 1;
    [Range(0, 2)]
    public float m_TimePercentageCarriedOver = 1f;

    [Header("Rate Me")]
    public int m_NumberOfRunsForRateMe = 3;

    [Header("Lockers")]
    public int m_NumberOfLockerLossesToCheat = 5;

    [Header("Video Ads")]
    public int m_DisableAdsPopupTime = 300;

    [Header("Environment")]
    public float m_MaxRunningSpeed = 7;

    /// <summary>
    /// Objects notified after each remote update; duplicates are not filtered, so an object
    /// registered twice is refreshed twice.
    /// </summary>
    private List<ITweakable> m_TweakablesToUpdate = new List<ITweakable>();


    private void Awake()
    {
        // Runs before Start, so the manager is already published on cMasterManager before it
        // registers for remote data.
        DontDestroyOnLoad(this.gameObject);
        cMasterManager.GetInstance().m_TweakablesManager = this;
    }

    // Use this for initialization
    void Start()
    {
        // Registration happens in Start rather than Awake, so remote values can only arrive after
        // every object's Awake in the scene has run.
        cRemoteDataManager.RegisterComponent(onRemoteDataProcessed, m_RemoteCRCName);
    }

	void OnDestroy () 
	{
        // Undoes the Start registration so the remote data manager stops calling a destroyed
        // component.
        cRemoteDataManager.UnregisterComponent( onRemoteDataProcessed);
	}

    /// <summary>
    /// Registering only adds to the notification list; an object registered after a remote update
    /// is not refreshed until the next one.
    /// </summary>
    public void RegisterForTweakablesUpdate(ITweakable usingTweakable)
    {
        m_TweakablesToUpdate.Add(usingTweakable);
    }

    private void UpdateTweakables()
    {
        // The count is read once, so a tweakable that registers another one during this loop
        // leaves the new entry out of the current pass.
        int iListCount = m_TweakablesToUpdate.Count;
        for (int nCount = 0; nCount < iListCount; nCount++)
        {
            m_TweakablesToUpdate[nCount].UpdateTweakables();
        }
    }

    // Function for picking up remote data, with crcName showing us which value we're using
    public void onRemoteDataProcessed(cRemoteData remoteData, string crcName)
    {
        // Make sure crc matches
        if (string.Compare(crcName, m_RemoteCRCName) == 0)
        {
            // The node is looked up under the same name the callback was registered with, and
            // every read below uses it.
            System.Xml.XmlNode theNode = remoteData.GetNodeFromXML(crcName, null);
            // Each header call comes just before the reads it labels, so moving a read between
            // groups also changes which header it sits under.
            remoteData.AddTweakableHeader("-----Tweakable Values-----");

            remoteData.AddTweakableHeader("<<Remove Ads>>");
            // Each read passes in the field's current value, which starts as the inspector value,
            // together with the remote key.
            m_DisableAdsPopupTime = remoteData.GetIntFromXml("disableAdsPopupTime", theNode, m_DisableAdsPopupTime);

            remoteData.AddTweakableHeader("<<Scoring>>");
            m_PointsPass = remoteData.GetIntFromXml("pointsPass", theNode, m_PointsPass);
            m_PointsGoldShot = remoteData.GetIntFromXml("pointsGoldShot", theNode, m_PointsGoldShot);
            m_PointsGreenShot = remoteData.GetIntFromXml("pointsGreenShot", theNode, m_PointsGreenShot);
            m_PointsLevelComplete = remoteData.GetIntFromXml("pointsLevelComplete", theNode, m_PointsLevelComplete);
            m_PointsTimeBonus = remoteData.GetIntFromXml("pointsTimeBonus", theNode, m_PointsTimeBonus);
            m_PointsTimeAmount = remoteData.GetFloatFromXml("pointsTimeAmount", theNode, m_PointsTimeAmount);
            m_PointsMultiplierIncrease = remoteData.GetFloatFromXml("pointsMultiplierIncrease", theNode, m_PointsMultiplierIncrease);
      
            remoteData.AddTweakableHeader("<<FF Message>>");
            m_NumberOfRunsBeforeFFMessage = remoteData.GetIntFromXml("FFMessageAfterRuns", theNode, m_NumberOfRunsBeforeFFMessage);
            m_NumberOfSessionsBeforeFFMessage = remoteData.GetIntFromXml("FFMessageAfterSessions", theNode, m_NumberOfSessionsBeforeFFMessage);
            m_NumberOfPostUpdateSessionsBeforeFFMessage = remoteData.GetIntFromXml("FFMessageAfterUpdateSessions", theNode, m_NumberOfPostUpdateSessionsBeforeFFMessage);

            remoteData.AddTweakableHeader("<<Time>>");
            m_TimeRewardForGoldShot = remoteData.GetFloatFromXml("timeRewardForGoldShot", theNode, m_TimeRewardForGoldShot);
            m_TimeRewardForGreenShot = remoteData.GetFloatFromXml("timeRewardForGreenShot", theNode, m_TimeRewardForGreenShot);
            m_TimeRewardForPass = remoteData.GetFloatFromXml("timeRewardForPass", theNode, m_TimeRewardForPass);
            // This value is read in the Time group although its field sits under Token Rewards in
            // the inspector.
            m_TimePercentageCarriedOver = remoteData.GetFloatFromXml("timePercentageCarriedOver", theNode, m_TimePercentageCarriedOver);
            m_TimeRewardPerUnlockedCharacter = remoteData.GetFloatFromXml("timeRewardPerUnlockedCharacter", theNode, m_TimeRewardPerUnlockedCharacter);
            m_TimeRewardForContinue = remoteData.GetFloatFromXml("timeRewardForContinue", theNode, m_TimeRewardForContinue);
            m_TimeRewardPercentageForDefender = remoteData.GetFloatFromXml("timeRewardPercentageForDefender", theNode, m_TimeRewardPercentageForDefender);

            remoteData.AddTweakableHeader("<<Token>>");
            m_TokenRewardGoldBand = remoteData.GetIntFromXml("tokenRewardGoldBand", theNode, m_TokenRewardGoldBand);

            remoteData.AddTweakableHeader("<<Rate Me>>");
            m_NumberOfRunsForRateMe = remoteData.GetIntFromXml("numberOfRunsForRateMe", theNode, m_NumberOfRunsForRateMe);

            remoteData.AddTweakableHeader("<<Lockers>>");
            m_NumberOfLockerLossesToCheat = remoteData.GetIntFromXml("NumberOfLockerLossesToCheat", theNode, m_NumberOfLockerLossesToCheat);

            remoteData.AddTweakableHeader("<<Environment>>");
            m_MaxRunningSpeed = remoteData.GetFloatFromXml("MaxRunningSpeed", theNode, m_MaxRunningSpeed);

            remoteData.AddTweakableHeader("<<Show FF Button>>");
            m_ShowFFButton = remoteData.GetBoolFromXml("showFFButton", theNode, m_ShowFFButton);

            // Listeners are notified only after every field has been reassigned, so none of them
            // sees a half-updated set.
            UpdateTweakables();
        }
    }

}
