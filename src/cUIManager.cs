/*
 * Keeps a registry of UI pages keyed by cPage.ePage, and shows, hides or queries them by key. It
 * also turns device safe-area insets (static fields set through SetSafeAreas) into canvas units.
 * The conversion scales by the canvas reference height over the native window height. Awake reads
 * that native height through Android Java calls, and Start fills in the reference resolution from
 * the canvas named "UI". Lookups of unregistered pages return false, 0 or null, or do nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ElneRex;
using ElneRex.Store;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cUIManager : MonoBehaviour
{


    public Camera m_UICamera;

    /// <summary>
    /// Used for lookups by key; m_PageList holds the same pages for the loop in IsTransitioning.
    /// </summary>
    private Dictionary<cPage.ePage, cPage> m_Pages = new Dictionary<cPage.ePage, cPage>();
    private List<cPage> m_PageList = new List<cPage>();

    [HideInInspector]
    public static float m_SafeBorderTop = 0;
    [HideInInspector]
    public static float m_SafeBorderBottom;
    [HideInInspector]
    public static float m_SafeBorderLeft;
    [HideInInspector]
    public static float m_SafeBorderRight;

    [HideInInspector]
    public float m_UIBorderTop;
    [HideInInspector]
    public float m_UIBorderBottom;
    [HideInInspector]
    public float m_UIBorderLeft;
    [HideInInspector]
    public float m_UIBorderRight;

    private Transform m_UIHolder;

    [HideInInspector]
    public Vector2 m_OriginalReferenceRes = new Vector2();

    private CanvasScaler m_CanvasScaler;

    public Resolution m_OriginalResolution;
    public Resolution m_NativeResolution;
  

    private void Awake()
    {
        if (cFatStoreManager.GetInstance() == null)
        {
            // With no store manager, the loading scene is loaded and this instance is not
            // published on cMasterManager, yet the resolution reads below still run.
            SceneManager.LoadScene("LoadingScene");
        }
        else
        {
            cMasterManager.GetInstance().m_UIMAnager = this;
        }

        m_OriginalResolution = Screen.currentResolution;
        // Native size is the Android window's decor view size in pixels, not
        // Screen.currentResolution.
        AndroidJavaObject activity = FatApp_AndroidJava.GetCurrentActivity();
        AndroidJavaObject window = activity.Call<AndroidJavaObject>("getWindow");
        AndroidJavaObject decorView = window.Call<AndroidJavaObject>("getDecorView");
        m_NativeResolution.width = decorView.Call<int>("getWidth");
        m_NativeResolution.height = decorView.Call<int>("getHeight");
    }

    private void Start()
    {
        // A camera assigned in the inspector is kept; otherwise the first camera named exactly
        // "UICamera" is used.
        if (m_UICamera == null)
        {
            Camera[] theCameraList = FindObjectsOfType<Camera>();
            for (int nCount = 0, iTotalCount = theCameraList.Length; nCount < iTotalCount; nCount++)
            {
                if (theCameraList[nCount].name.CompareTo("UICamera") == 0)
                {
                    m_UICamera = theCameraList[nCount];
                    break;
                }
            }
        }

        m_UIHolder = FindUIHolder();
        m_CanvasScaler = m_UIHolder.GetComponent<CanvasScaler>();

        m_OriginalReferenceRes = m_CanvasScaler.referenceResolution;

        // SetSafeAreas may already have run before this point with a zero reference resolution,
        // giving zero borders, so the borders are recomputed here with the real one.
        RecalculateUIBorders();
    }

    public static void SetSafeAreas(float fTop, float fBottom, float fLeft, float fRight)
    {
        m_SafeBorderTop = fTop;
        m_SafeBorderBottom = fBottom;
        m_SafeBorderLeft = fLeft;
        m_SafeBorderRight = fRight;

        // Insets are stored statically even when no manager exists yet, and Start applies them
        // later.
        if (cMasterManager.GetInstance().m_UIMAnager)
        {
            cMasterManager.GetInstance().m_UIMAnager.RecalculateUIBorders();
        }
    }

    public void RecalculateUIBorders()
    {
        float fHeight = m_NativeResolution.height;
        // Converts screen pixels to canvas units, for example a reference height of 1920 over a
        // native height of 2400 gives 0.8, so a 100 pixel top inset becomes 80 units.
        float fScale = m_OriginalReferenceRes.y / fHeight;
        m_UIBorderTop = m_SafeBorderTop * fScale;
        m_UIBorderBottom = m_SafeBorderBottom * fScale;
        m_UIBorderLeft = m_SafeBorderLeft * fScale;
        m_UIBorderRight = m_SafeBorderRight * fScale;
    }


    /// <summary>
    /// Returns the first CanvasScaler object named exactly "UI", or null after logging an error.
    /// </summary>
    public Transform FindUIHolder()
    {
        CanvasScaler[] theCanvases = FindObjectsOfType<CanvasScaler>();
        for (int nCount = 0, iTotalCount = theCanvases.Length; nCount < iTotalCount; nCount++)
        {
            if (theCanvases[nCount].name.CompareTo("UI") == 0)
            {
                return theCanvases[nCount].transform;
            }
        }

        Debug.LogError("Couldn't find UI holder object, make sure that it is present in the scene and has Canvas Scaler component assigned");

        return null;
    }

    public void ShowPage(cPage.ePage page)
    {
        if (m_Pages.ContainsKey(page))
        {
            m_Pages[page].Show();
        }
    }

    public void HidePage(cPage.ePage page)
    {
        if (m_Pages.ContainsKey(page))
        {
            m_Pages[page].Hide();
        }
    }

    public bool IsPageActive(cPage.ePage page)
    {
        if(m_Pages.ContainsKey(page))
        {
            return m_Pages[page].IsPageActive();
        }

        return false;
    }

    public int GetPageShownCount(cPage.ePage page)
    {
        if(m_Pages.ContainsKey(page))
        {
            return m_Pages[page].GetShownCount();
        }
        return 0;
    }

    public void RegisterPage(cPage.ePage page, cPage pageObject)
    {
        // Dictionary.Add throws on a duplicate key before the list is touched, so a page
        // registered twice never gets into m_PageList twice.
        m_Pages.Add(page, pageObject);
        m_PageList.Add(pageObject);
    }

    public bool IsTransitioning()
    {
        // Returns true as soon as any registered page reports a transition, and false when none is
        // registered.
        for (int nCount = 0; nCount < m_PageList.Count;nCount++ )
        {
            if (m_PageList[nCount].IsInTransition())
            {
                return true;
            }
        }

        return false;
    }

    public Animator GetPageAnimator(cPage.ePage page)
    {
        if (m_Pages.ContainsKey(page))
        {
            return m_Pages[page].GetAnimator();
        }

        return null;
    }
}
