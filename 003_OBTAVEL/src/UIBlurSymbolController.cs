/*
 * Singleton holding the symbol panel's animator and buttons. Its Message handlers forward to
 * PanelSymbolHide and PanelSymbolShow.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBlurSymbolController : MonoBehaviour
{
    public static UIBlurSymbolController instance;
    public Animator panelAnimator;
    public Button[] btn;
    
    private void Awake() => 
        instance = this;
    
    private void OnEventPanelSymbolHide(Message arg0) => 
        PanelSymbolHide();
    
    private void OnEventPanelSymbolShow(Message arg0) => 
        PanelSymbolShow();

    private void Start() { }

    private void Update() { }

    private void PanelSymbolHide() {}
    
    private void PanelSymbolShow()
    {
        
    }
}
