/*
 * Switches between the table picker and the symbol panel. Choosing a table hands its name to
 * SelectSymbolController, slides the table out and enables the symbol panel. ShowSymbolsPanel then
 * runs SetButtons and slides that panel in. None of these tweens call SetUpdate, so they follow
 * scaled game time.
 */
using DG.Tweening;
using OBTAVEL;
using UnityEngine;

public class UITableSelect : MonoBehaviour
{
    public RectTransform               panelTable;
    public RectTransform               panelSymbol;
    public RectTransform               btnPause;

    [SerializeField]
    private Vector2                    _hiddenPanelAnchoredPos;
    [SerializeField]
    private Vector2                    _shownPanelAnchoredPos;
    [SerializeField]
    private Vector2                     _hiddenSymbolsPanelAnchoredPos;
    [SerializeField]
    private Vector2                     _shownSymbolsPanelAnchoredPos;

    public void GetTableName(string nameTable)
    {
        SelectSymbolController.instance.Instance(nameTable);
        AudioController.PlaySound("knopka", StreamGroup.FX);
        TableHide();
    }

    public void TableShow()
    {
		AudioController.PlaySound("ZvykZaleta", StreamGroup.FX);
		// Activated before the tween so that the slide-in is visible.
		panelTable.gameObject.SetActive(true);
        panelTable.DOAnchorPos(_shownPanelAnchoredPos, 0.8f);
        
    }

    public void TableHide()
    {
        // Deactivation waits for OnComplete, 0.8 s later, so the slide-out can play first.
        panelTable.DOAnchorPos(_hiddenPanelAnchoredPos, 0.8f).OnComplete(() =>
        {
            panelTable.gameObject.SetActive(false);
        });
        
        btnPause.DOAnchorPos(new Vector2(-50, -50), 0.25f);
        // Only enabled here; the panel does not move until ShowSymbolsPanel runs.
        panelSymbol.gameObject.SetActive(true);
    }

	public void PanelSymbolHide()
	{
		panelSymbol.DOAnchorPos(_hiddenSymbolsPanelAnchoredPos, 0.5f);
		
		
	}
    
   
	public void HideSymbolsPanel()
	{
		panelSymbol.DOAnchorPos(_hiddenSymbolsPanelAnchoredPos, 0.5f);
	}

	public void ShowSymbolsPanel()
	{
		// SetButtons runs before the slide-in starts.
		SelectSymbolController.instance.SetButtons();
		panelSymbol.DOAnchorPos(_shownSymbolsPanelAnchoredPos, 0.5f);
	}

    void zh()
    {
        panelTable.gameObject.SetActive(false);
    }
}
