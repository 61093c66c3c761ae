/*
 * Each time it is enabled, shows the next level number, completed runs plus one, as sprite digits
 * in TextMeshPro.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cInGameLevelTextHelper : MonoBehaviour
{
	public RectTransform m_LevelNumberObject;
	public Image m_LevelImage;
    public TextMeshProUGUI m_Text;
	// Use this for initialization
	void OnEnable()
	{
        int level = cMasterManager.GetInstance().m_DifficultyManager.GetNumberOfRuns();

        level++;


        if (level < 10)
        {
            m_Text.SetText("<sprite={0}>", level);
        }
        else
        {
            // Two digits become separate sprites: level 23 shows sprite 2 then sprite 3.
            m_Text.SetText("<sprite={0}><sprite={1}>", level / 10, level % 10);
        }
	}
}
