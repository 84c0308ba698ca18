/*
 * Tweens the table panel, pause button, stars and background alpha between a shown and a hidden
 * layout over one second. Showing starts the controller's DandrufHide coroutine, and hiding sets
 * controller.isPanelChooice. GetTableName hides the table and dandruff panels.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public Image background;
    public Dandruff dandruf;
    public RectTransform panelDandruf, panelTable, btnPause, stars;
    public ControllerEyesightCheck controller; 
    
    private void Awake() {}

    private void Start() {}

    private void Update() {}
    
    public void GetTableName(string typeTable)
    {
        TablePanelHide();
        DandrufPanelHide();
    }
    
    public void GetExclusiveTableName(string typeTable) {}

    public void DandrufPanelHide() => 
        panelDandruf.DOAnchorPos(new Vector2(-47f, 0f), 1f);

    public void TablePanelShow()
    {
        // Shown layout: table at y 0, pause at x 50, stars at x 40, background at alpha 0.7;
        // TablePanelHide uses y 450, x -50, x -100 and alpha 0.
        panelTable.DOAnchorPos(new Vector2(700f, 0f), 1f).SetEase(Ease.OutQuad);
        btnPause.DOAnchorPos(new Vector2(50f, -50f), 1f);
        stars.DOAnchorPos(new Vector2(40f, -40f), 1f);
        background.DOFade(0.7f, 1f);
        // The coroutine runs on controller, so it is tied to that object's lifetime, not this
        // one's.
        controller.StartCoroutine(controller.DandrufHide());
    }

    public void TablePanelHide()
    {
        panelTable.DOAnchorPos(new Vector2(700f, 450f), 1f).SetEase(Ease.OutQuad);
        btnPause.DOAnchorPos(new Vector2(-50f, -50f), 1f);
        stars.DOAnchorPos(new Vector2(-100f, -40f), 1f);
        background.DOFade(0f, 1f);
        // Set on every hide, after the tweens have only been started, not finished.
        controller.isPanelChooice = true;
    }

    public void BtnSymbol()
    {
    }
}
