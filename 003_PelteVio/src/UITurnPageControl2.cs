using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// (missing from the tree; written from its callers) A pager with previous and next buttons: a click turns to the
/// page before or after the current one (counted from 0, never below 0); what a turn does is left to the
/// subclass's TurnToPage.
/// </summary>
public class UITurnPageControl2 : MonoBehaviour
{
    public Button previousButton;
    public Button nextButton;

    protected int currentPage = 0;

    protected virtual void Start()
    {
        if (previousButton != null)
        {
            previousButton.onClick.AddListener(() => Turn(currentPage - 1));
        }
        if (nextButton != null)
        {
            nextButton.onClick.AddListener(() => Turn(currentPage + 1));
        }
    }

    void Turn(int _page)
    {
        if (_page < 0)
        {
            return;
        }
        currentPage = _page;
        TurnToPage(_page);
    }

    public virtual void TurnToPage(int _page)
    {
    }
}
