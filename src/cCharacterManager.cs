using System;
using System.Collections.Generic;
using UnityEngine;
using ElneRex.Store;
using ElneRex.SaveData;

/// <summary>
/// The characters of the store's "Characters" category: which are owned (the store balance), the
/// one equipped for the player's team, the defenders' team, free and bought characters.
/// </summary>
public class cCharacterManager : MonoBehaviour
{
	/// <summary>
	/// Picks the character's dribbling clip (cObstacle.PlayAnim).
	/// </summary>
	public enum eCharacterRunType
	{
		RUN_1,
		RUN_2,
		RUN_3,
		RUN_4,
		RUN_5_NOT_USED,
		RUN_6,
		RUN_7_NOT_USED,
	}

	/// <summary>
	/// One character good of the store, with its look.
	/// </summary>
	[Serializable]
	public class cCharacterItem
	{
		public string					m_SoomlaID;
		public GameObject				m_CharacterPrefab;
		public GameObject				m_HelmentPrefab;
		public Material					m_ShirtMaterial;
		public cTeamColours				m_TeamColours = new cTeamColours();
		public Color					m_SkinColour = Color.white;
		public Color					m_HairColour = Color.black;
		public cRandomiseHead.eHeads	m_HeadType = cRandomiseHead.eHeads.HEAD_NONE;
		public eCharacterRunType		m_RunType = eCharacterRunType.RUN_1;
		[HideInInspector]
		public bool						m_Unlocked;
	}

	private const string				m_CategoryName = "Characters";

	/// <summary>
	/// One per character of the store's category; the first is the free default.
	/// </summary>
	public cCharacterItem[]				m_Characters = new cCharacterItem[0];
	/// <summary>
	/// The defenders' team; when the player equips it, the defenders take the next character.
	/// </summary>
	public int							m_EnemyCharacterIndex = 1;
	public bool							m_bAllowOnlyOneRun = false;

	[HideInInspector]
	public cCharacterItem				m_EquippedCharacter;
	[HideInInspector]
	public cCharacterItem				m_EnemyCharacter;

	private int							m_NumUnlockedCharacters = 0;
	private cCharacterItem				m_LastAwardedCharacter = null;
	private bool						m_bWaitingForPurchaseToComplete = false;
	private bool						m_bInCharacterScreen = false;

	private static readonly int[]		m_UnlockAchievementCounts = { 10, 25, 50 };
	private static readonly cSaveDataComponent_Achievements.cAchievements.eAchievements[] m_UnlockAchievements =
	{
		cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_10_CHARACTERS,
		cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_25_CHARACTERS,
		cSaveDataComponent_Achievements.cAchievements.eAchievements.UNLOCK_50_CHARACTERS,
	};

	#region Event Methods
	void Awake()
	{
		cMasterManager.GetInstance().m_CharacterManager = this;

		// The player pools are filled in the obstacles manager's Awake, before the store is read.
		m_EquippedCharacter = m_Characters[0];
		m_EnemyCharacter = m_Characters[Mathf.Clamp(m_EnemyCharacterIndex, 0, m_Characters.Length - 1)];
	}

	void Start()
	{
		cFatStoreManager store = cMasterManager.GetInstance().m_StoreManager;

		// Nothing equipped yet (a first start) gives and equips the default character.
		string equippedID = store.GetEquippedItem(m_CategoryName);
		if (FindCharacter(equippedID) == null)
		{
			equippedID = m_Characters[0].m_SoomlaID;
			store.GiveItemForFreeIfNotOwned(equippedID, "Default Character", false, false);
		}

		RecalculateNumUnlockedCharacters();
		EquipCharacter(equippedID);
	}
	#endregion

	#region Characters
	private cCharacterItem FindCharacter(string soomlaID)
	{
		for (int i = 0; i < m_Characters.Length; i++)
		{
			if (string.Compare(m_Characters[i].m_SoomlaID, soomlaID) == 0)
			{
				return m_Characters[i];
			}
		}

		return null;
	}

	public int GetNumOfCharacters()
	{
		return m_Characters.Length;
	}

	/// <summary>
	/// True counts the store balances again; false gives the last count.
	/// </summary>
	public int GetNumUnlockedCharacters(bool bRecalculate)
	{
		if (bRecalculate)
		{
			RecalculateNumUnlockedCharacters();
		}

		return m_NumUnlockedCharacters;
	}

	/// <summary>
	/// Refreshes m_Unlocked from the store. A higher count sets the unlock achievements it reaches
	/// and lets the courts earned by it unlock.
	/// </summary>
	public void RecalculateNumUnlockedCharacters()
	{
		cFatStoreManager store = cMasterManager.GetInstance().m_StoreManager;

		int numUnlocked = 0;
		for (int i = 0; i < m_Characters.Length; i++)
		{
			m_Characters[i].m_Unlocked = store.GetItemBalance(m_Characters[i].m_SoomlaID) > 0;
			if (m_Characters[i].m_Unlocked)
			{
				numUnlocked++;
			}
		}

		bool bMoreUnlocked = numUnlocked > m_NumUnlockedCharacters;
		m_NumUnlockedCharacters = numUnlocked;

		if (!bMoreUnlocked)
		{
			return;
		}

		cSaveDataComponent_Achievements achievements = cMasterManager.GetInstance().m_Achievements;
		for (int i = 0; i < m_UnlockAchievementCounts.Length; i++)
		{
			if (numUnlocked >= m_UnlockAchievementCounts[i])
			{
				achievements.SetAchievementProgress(m_UnlockAchievements[i], 1.0f);
			}
		}

		// Counting the courts unlocks those whose character count is now reached; that count
		// comes back here, unchanged, so this does not repeat.
		cMasterManager.GetInstance().m_PitchManager.GetNumUnlockedPitches();
	}

	/// <summary>
	/// Equips an owned character in the store and puts its model and colours on the team (and on
	/// the crowd). The defenders change team if they wore it.
	/// </summary>
	public void EquipCharacter(string soomlaID)
	{
		cCharacterItem character = FindCharacter(soomlaID);
		if (character == null || cMasterManager.GetInstance().m_StoreManager.GetItemBalance(soomlaID) <= 0)
		{
			return;
		}

		cMasterManager.GetInstance().m_StoreManager.EquipItem(soomlaID, false);

		GameObject oldModel = m_EquippedCharacter.m_CharacterPrefab;
		m_EquippedCharacter = character;

		cObstaclesManager obstaclesManager = cMasterManager.GetInstance().m_ObstaclesManager;

		if (m_EnemyCharacter == character && m_Characters.Length > 1)
		{
			m_EnemyCharacter = m_Characters[(Array.IndexOf(m_Characters, character) + 1) % m_Characters.Length];
			obstaclesManager.UpdateEnemyModel(m_EnemyCharacter.m_CharacterPrefab);
		}

		if (character.m_CharacterPrefab != oldModel)
		{
			obstaclesManager.UpdatePlayerModel(character.m_CharacterPrefab);
		}
		obstaclesManager.UpdateColours();

		cCrowdTeamColour[] crowds = FindObjectsOfType<cCrowdTeamColour>();
		for (int i = 0; i < crowds.Length; i++)
		{
			crowds[i].UpdateColours();
		}
	}

	/// <summary>
	/// Gives the character through the store; the character-unlocked page shows it.
	/// </summary>
	public void GiveCharacterForFree(string soomlaID, string reason)
	{
		cMasterManager.GetInstance().m_StoreManager.GiveItemForFree(soomlaID, 1, reason);
		m_LastAwardedCharacter = FindCharacter(soomlaID);
		RecalculateNumUnlockedCharacters();
	}

	public cCharacterItem GetLastAwardedCharacter()
	{
		return m_LastAwardedCharacter;
	}

	public cCharacterItem GetRandomCharacter()
	{
		return m_Characters[UnityEngine.Random.Range(0, m_Characters.Length)];
	}

	/// <summary>
	/// A character not owned yet, or null when all are owned.
	/// </summary>
	public cCharacterItem GetRandomLockedCharacter()
	{
		RecalculateNumUnlockedCharacters();

		List<cCharacterItem> locked = new List<cCharacterItem>();
		for (int i = 0; i < m_Characters.Length; i++)
		{
			if (!m_Characters[i].m_Unlocked)
			{
				locked.Add(m_Characters[i]);
			}
		}

		return locked.Count > 0 ? locked[UnityEngine.Random.Range(0, locked.Count)] : null;
	}

	/// <summary>
	/// The locker game's other team: any character but the first team.
	/// </summary>
	public cCharacterItem GetSecondTeamForLocker(cCharacterItem firstTeam)
	{
		int firstIndex = Array.IndexOf(m_Characters, firstTeam);
		int index = UnityEngine.Random.Range(0, m_Characters.Length - 1);
		if (index >= firstIndex)
		{
			index++;
		}

		return m_Characters[index];
	}
	#endregion

	#region Purchasing
	/// <summary>
	/// Shared by the character, locker and remove-ads purchases so that only one runs at a time.
	/// </summary>
	public bool IsWaitingForPurchaseToComplete()
	{
		return m_bWaitingForPurchaseToComplete;
	}

	public void SetIsWaitingForPurchaseToComplete(bool bWaiting)
	{
		m_bWaitingForPurchaseToComplete = bWaiting;
	}

	/// <summary>
	/// Starts a market purchase of the character. Its result refreshes the caller that asked: the
	/// character select screen or the suggested purchase.
	/// </summary>
	public void PurchaseCharacter(string soomlaID, MonoBehaviour caller)
	{
		if (m_bWaitingForPurchaseToComplete || FindCharacter(soomlaID) == null)
		{
			return;
		}

		m_bWaitingForPurchaseToComplete = true;

		// The store shows its wait popup until the purchase ends.
		cMasterManager.GetInstance().m_StoreManager.StartPurchaseItem(soomlaID, true, delegate { },
			() => OnPurchaseFinished(soomlaID, caller),
			() => OnPurchaseFinished(soomlaID, caller));
	}

	private void OnPurchaseFinished(string soomlaID, MonoBehaviour caller)
	{
		m_bWaitingForPurchaseToComplete = false;

		RecalculateNumUnlockedCharacters();
		bool bOwned = cMasterManager.GetInstance().m_StoreManager.GetItemBalance(soomlaID) > 0;

		cCharacterSelectScreen selectScreen = caller as cCharacterSelectScreen;
		if (selectScreen != null)
		{
			if (bOwned)
			{
				selectScreen.OnCharacterUnlocked();
			}
			selectScreen.RefreshElement(soomlaID, bOwned);
		}

		cSuggestedPurchase suggestedPurchase = caller as cSuggestedPurchase;
		if (suggestedPurchase != null)
		{
			suggestedPurchase.RefreshDisplay(bOwned);
		}
	}
	#endregion

	#region Character Screen
	public void EnterCharacterScreen()
	{
		m_bInCharacterScreen = true;
	}

	/// <summary>
	/// On leaving the character screen (once per visit) an interstitial, if adverts are due.
	/// </summary>
	public void ShowInterstitalOnExitCharacterSelectScreen()
	{
		if (!m_bInCharacterScreen)
		{
			return;
		}

		m_bInCharacterScreen = false;

		if (cMasterManager.GetInstance().ShouldShowAdverts())
		{
			AdFrameworkManager.GetInstance().ShowInterstitial("CharacterSelect");
		}
	}
	#endregion
}
