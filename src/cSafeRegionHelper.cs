/*
 * Keeps a RectTransform inside the screen safe region whose insets cUIManager publishes, checked
 * every LateUpdate. Awake records the rect's size and anchored position and derives its original
 * edge distances; later frames compare the insets, size and position against cached copies. The
 * first three helper types shrink the rect by the insets and recentre it, while the edge types
 * only shift it by one inset. Each move undoes the previous one, so repeated inset changes do not
 * stack.
 */
using UnityEngine;

public class cSafeRegionHelper : MonoBehaviour
{
    /// <summary>
    /// The resize types come first: LateUpdate treats any value below TOP as a resize helper, so
    /// reordering the members changes behaviour.
    /// </summary>
    public enum eHelperType
    {
        ALL,
        TOP_AND_BOTTOM,
        LEFT_AND_RIGHT,
        TOP,            // anchor only
        BOTTOM,         // anchor only
        LEFT,           // anchor only
        RIGHT,          // anchor only
    }
    public eHelperType m_HelperType = eHelperType.ALL;
    /// <summary>
    /// Edge distances from Awake, half the size minus or plus the anchored position, so each
    /// opposite pair sums to the original width or height.
    /// </summary>
    private float m_fOrigTopBorder;
    private float m_fOrigBottomBorder;
    private float m_fOrigLeftBorder;
    private float m_fOrigRightBorder;
    /// <summary>
    /// Original distance minus the current inset; left plus right becomes the new width.
    /// </summary>
    private float m_fTopBorder;
    private float m_fBottomBorder;
    private float m_fLeftBorder;
    private float m_fRightBorder;
    /// <summary>
    /// Insets last applied, compared each frame to spot a change.
    /// </summary>
    private float m_fCurrSafeTop;
    private float m_fCurrSafeBottom;
    private float m_fCurrSafeLeft;
    private float m_fCurrSafeRight;
    /// <summary>
    /// Last seen or set size and position; a mismatch means something else moved or resized the
    /// rect.
    /// </summary>
    private float m_fSizeDeltaX;
    private float m_fAnchorPosX;
    private float m_fSizeDeltaY;
    private float m_fAnchorPosY;
    /// <summary>
    /// Reflow offset subtracted last time, added back before the next one so successive offsets
    /// replace rather than add up.
    /// </summary>
    private float m_fAppliedPosDeltaX = 0.0f;
    private float m_fAppliedPosDeltaY = 0.0f;
    private RectTransform m_FrameRect;
    private cUIManager m_UIManager;

    void Awake() {
        m_FrameRect = GetComponent<RectTransform>();
        if (m_FrameRect != null) {
            m_UIManager = cMasterManager.GetInstance().m_UIMAnager;
            // The insets stay in locals, so the m_fCurrSafe fields remain zero and the first
            // LateUpdate treats any nonzero inset as a change.
            float fCurrSafeTop = m_UIManager.m_UIBorderTop;
            float fCurrSafeBottom = m_UIManager.m_UIBorderBottom;
            float fCurrSafeLeft = m_UIManager.m_UIBorderLeft;
            float fCurrSafeRight = m_UIManager.m_UIBorderRight;
            m_fSizeDeltaX = m_FrameRect.sizeDelta.x;
            m_fAnchorPosX = m_FrameRect.anchoredPosition.x;
            m_fSizeDeltaY = m_FrameRect.sizeDelta.y;
            m_fAnchorPosY = m_FrameRect.anchoredPosition.y;
            m_fOrigTopBorder = (m_fSizeDeltaY * 0.5f) - m_fAnchorPosY;
            m_fTopBorder = m_fOrigTopBorder - fCurrSafeTop;
            m_fOrigBottomBorder = (m_fSizeDeltaY * 0.5f) + m_fAnchorPosY;
            m_fBottomBorder = m_fOrigBottomBorder - fCurrSafeBottom;
            m_fOrigLeftBorder = (m_fSizeDeltaX * 0.5f) - m_fAnchorPosX;
            m_fLeftBorder = m_fOrigLeftBorder - fCurrSafeLeft;
            m_fOrigRightBorder = (m_fSizeDeltaX * 0.5f) + m_fAnchorPosX;
            m_fRightBorder = m_fOrigRightBorder - fCurrSafeRight;
        }
    }

    void LateUpdate() {
        if(m_FrameRect) {
            float fCurrSafeTop = m_UIManager.m_UIBorderTop;
            float fCurrSafeBottom = m_UIManager.m_UIBorderBottom;
            float fCurrSafeLeft = m_UIManager.m_UIBorderLeft;
            float fCurrSafeRight = m_UIManager.m_UIBorderRight;
            bool bSafeRegionChanged = (fCurrSafeTop != m_fCurrSafeTop || fCurrSafeBottom != m_fCurrSafeBottom ||
                                         fCurrSafeLeft != m_fCurrSafeLeft || fCurrSafeRight != m_fCurrSafeRight);
            bool bParentBoundsAnchorXChanged = (m_fAnchorPosX != m_FrameRect.anchoredPosition.x);
            bool bParentBoundsSizeXChanged = (m_fSizeDeltaX != m_FrameRect.sizeDelta.x);
            bool bParentBoundsAnchorYChanged = (m_fAnchorPosY != m_FrameRect.anchoredPosition.y);
            bool bParentBoundsSizeYChanged = (m_fSizeDeltaY != m_FrameRect.sizeDelta.y);

            // if helper type is between 0 to 2 then its a resize helper
            if(m_HelperType < eHelperType.TOP) {
                // This runs before the reposition step so TOP_AND_BOTTOM and ALL centre on the
                // updated top and bottom borders.
                if(bParentBoundsSizeXChanged || bParentBoundsSizeYChanged || bSafeRegionChanged) {
                    bool bResizeVert = (m_HelperType != eHelperType.LEFT_AND_RIGHT);
                    bool bResizeHoriz = (m_HelperType != eHelperType.TOP_AND_BOTTOM);
                    if (bResizeVert) {
                        m_fCurrSafeTop = fCurrSafeTop;
                        m_fCurrSafeBottom = fCurrSafeBottom;
                        m_fTopBorder = m_fOrigTopBorder - m_fCurrSafeTop;
                        m_fBottomBorder = m_fOrigBottomBorder - m_fCurrSafeBottom;
                    }
                    if (bResizeHoriz) {
                        m_fCurrSafeLeft = fCurrSafeLeft;
                        m_fCurrSafeRight = fCurrSafeRight;
                        m_fLeftBorder = m_fOrigLeftBorder - m_fCurrSafeLeft;
                        m_fRightBorder = m_fOrigRightBorder - m_fCurrSafeRight;
                    }

                    // Sizes come from the Awake borders, so a width of 1000 with left 40 and right
                    // 30 insets becomes 930, and an outside sizeDelta change is replaced by that
                    // value.
                    m_FrameRect.sizeDelta = new Vector2(bResizeHoriz ? m_fLeftBorder + m_fRightBorder : m_FrameRect.sizeDelta.x,
                                                        bResizeVert ? m_fTopBorder + m_fBottomBorder : m_FrameRect.sizeDelta.y);
                    // Cache succesive frame updates
                    m_fSizeDeltaX = m_FrameRect.sizeDelta.x;
                    m_fSizeDeltaY = m_FrameRect.sizeDelta.y;
                }
            }

            if (bParentBoundsAnchorXChanged || bParentBoundsAnchorYChanged || bSafeRegionChanged) {
                m_fCurrSafeTop = fCurrSafeTop;
                m_fCurrSafeBottom = fCurrSafeBottom;
                m_fCurrSafeLeft = fCurrSafeLeft;
                m_fCurrSafeRight = fCurrSafeRight;
                // An outside move becomes the new baseline, so the stale offset is not added back
                // onto it.
                if(bParentBoundsAnchorXChanged) m_fAppliedPosDeltaX = 0.0f;
                if(bParentBoundsAnchorYChanged) m_fAppliedPosDeltaY = 0.0f;

                float fReflowDeltaX = 0.0f;
                float fReflowDeltaY = 0.0f;

                switch (m_HelperType) {
                    case (eHelperType.TOP): {
                        // With a top inset of 50 the rect drops by 50; if it later becomes 30,
                        // adding back 50 and subtracting 30 leaves a net drop of 30.
                        fReflowDeltaY = fCurrSafeTop;
                    } break;
                    case (eHelperType.BOTTOM): {
                        fReflowDeltaY = -fCurrSafeBottom;
                    } break;
                    case (eHelperType.LEFT): {
                        fReflowDeltaX = -fCurrSafeLeft;
                    } break;
                    case (eHelperType.RIGHT): {
                        fReflowDeltaX = fCurrSafeRight;
                    } break;
                    case (eHelperType.LEFT_AND_RIGHT): {
                        // Centres between unequal insets, e.g. left 40 and right 30 give (30-40)/2 =
                        // -5, moving the rect right by 5.
                        fReflowDeltaX = ((fCurrSafeRight - fCurrSafeLeft) * 0.5f);
                    } break;
                    case (eHelperType.TOP_AND_BOTTOM): {
                        // With anchored y 0, top 50 and bottom 20, the borders differ by 30, so
                        // the rect moves down 15 to centre between the insets.
                        fReflowDeltaY = ((m_fBottomBorder - m_fTopBorder) * 0.5f);
                    } break;
                    case (eHelperType.ALL):
                    default: {
                        fReflowDeltaY = ((m_fBottomBorder - m_fTopBorder) * 0.5f);
                        fReflowDeltaX = ((fCurrSafeRight - fCurrSafeLeft) * 0.5f);
                    } break;
                }

                m_FrameRect.anchoredPosition = new Vector2(m_FrameRect.anchoredPosition.x + m_fAppliedPosDeltaX - fReflowDeltaX,
                                                            m_FrameRect.anchoredPosition.y + m_fAppliedPosDeltaY - fReflowDeltaY);
                // Caching the new position stops the helper's own move from reading as an outside
                // change next frame.
                m_fAnchorPosX = m_FrameRect.anchoredPosition.x;
                m_fAnchorPosY = m_FrameRect.anchoredPosition.y;
                // Cache reflow values
                m_fAppliedPosDeltaX = fReflowDeltaX;
                m_fAppliedPosDeltaY = fReflowDeltaY;
            }
        }
    }
}
