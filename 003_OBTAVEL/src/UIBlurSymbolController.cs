using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The singleton field is named instanc; callers must use that spelling.
/// </summary>
public class UIBlurSymbolController : MonoBehaviour
{
    public static UIBlurSymbolController instanc;
    public Animator panelAnimator;
    public Button[] btn;
    
    private void Awake() => 
        instanc = this;
    
    /// <summary>
    /// These handlers are never subscribed here, so they run only if another script hooks them up.
    /// </summary>
    private void OnEventPanelSymbolHide(Message arg0) => 
        PanelSymbolHide();
    
    private void OnEventPanelSymbolShow(Message arg0) => 
        PanelSymbolShow();

    private void Start() { }

    private void Update() { }

    /// <summary>
    /// Hide and show are empty, so the handlers currently change nothing.
    /// </summary>
    private void PanelSymbolHide() {}
    
    private void PanelSymbolShow()
    {
        
    }
}
