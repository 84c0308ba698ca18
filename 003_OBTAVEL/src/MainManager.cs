/*
 * Drives the eye-check scene through two steps. Once dandruff is selected, it swaps the table view
 * for the hippo character and the symbol table. Once a table is checked, it plays the success
 * sequence and returns to the cabinet. Both step controllers are subscribed in Awake, so only
 * their events raised after this component wakes are handled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.SceneManagement;
using UnityEngine;

public class MainManager : MonoBehaviour
{
    #region Animations

    [SerializeField] private EvdavioControllerCheckEyes _hippoController;

    #endregion

    public GameObject
        table,
        blueBackground,
        monocleView;

    public UITableSelect uiTableSelect;

    public bool isDandrufDone;

    /// <summary>
    /// Static, so the count is shared by all instances and survives scene loads until it is reset.
    /// </summary>
    public static int countCure;

    #region Double step controllers

    [SerializeField] private SelectSymbolController _selectSymbolController;
    [SerializeField] private DandrufController _selectDandruffController;

    #endregion
    
    private void Awake()
    {
        _hippoController.gameObject.SetActive(false); 

        _selectSymbolController.OnTableChecked += EyeCheckedHolder;
        _selectDandruffController.OnDandruffSelected += DandruffSelectedHolder;
    }
    
    public void DandruffSelectedHolder()
    {
        table.SetActive(false);
        blueBackground.SetActive(false);

        _hippoController.gameObject.SetActive(true);

        monocleView.SetActive(false);
        uiTableSelect.TableShow();
        
        // Releases voice audio only, so the hippo's new line does not overlap an earlier one.
        AudioController.Release(onlyVoices: true);
        _hippoController.Speak("hp-14");
    }
    
    public void EyeCheckedHolder()
    {
        countCure++;

        // With a threshold of 1, every check starts Done, and the counter returns to 0 straight
        // away.
        if (countCure == 1)
        {
            StartCoroutine(Done());
            countCure = 0;
        }
    }
    
    private IEnumerator ReloadScene()
    {
        _hippoController.SetIdle();
        BufferManager.SetVar(BufferManagerVars.CabinetState, CabinetState.Final.ToString());
        
        OBTAVEL.AudioController.PlaySound("Yspeshno vupolneno");
        uiTableSelect.PanelSymbolHide();
        CircleRotation.instance.SetScale(new Vector2(0, 0));
        ManagerWinLevel.instance.PanelShow();
        
        yield return _hippoController.Speak("hp-22");
        yield return new WaitForSeconds(1);
        
        SceneLoader.SwitchToScene(OBTAVEL.Scenes.CheckEyes, TransitionMethod.Simple);
    }
    
    private IEnumerator Done()
    {
        _hippoController.SetIdle();
        BufferManager.SetVar(BufferManagerVars.CabinetState, CabinetState.Final.ToString());
        
        OBTAVEL.AudioController.PlaySound("Yspeshno vupolneno");
        uiTableSelect.PanelSymbolHide();
        CircleRotation.instance.SetScale(new Vector2(0, 0));
        ManagerWinLevel.instance.PanelShow();

        yield return _hippoController.Speak("hp-23");
        yield return new WaitForSeconds(1);
        
        // Resets the stored rim type to Empty before returning to the cabinet.
        BufferManager.SetVar(BufferManagerVars.GlassRim, GlassRimType.Empty);
        
        SceneLoader.SwitchToScene(OBTAVEL.Scenes.OculistCabinet, TransitionMethod.Simple);
    }
}
