/*
 * Shows color-vision tables one at a time in random order. Start sets the target to 3, places
 * every table at a fixed start position, subscribes SetNextTab to each table's completion event,
 * and shows the first table. Because Start makes the first call to SetNextTab, three tables are
 * shown and the third completion starts Done.
 */
using OBTAVEL;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DaltonismController : MonoBehaviour
{
    private Extensions.RandomList<DaltonismTable> _randomizedTabs;
    private DaltonismTable _currentTab;
    [ SerializeField ] private List<DaltonismTable> _availableTabs;
    private int _checkedTabsCount;
    private int _targetCheckedTabsCount;
    
    private void Start()
    {
        _targetCheckedTabsCount = 3;
        InitTabs();
        SetNextTab();
    }

    private void InitTabs()
    {
        _randomizedTabs = new Extensions.RandomList<DaltonismTable>(_availableTabs);
        for (int i = 0; i < _availableTabs.Count; i++)
        {
            DaltonismTable tab = _availableTabs[i];
            tab.transform.position = new Vector3(15, 0.5f,-3);
            tab.InitTab();
            // Subscribes on every table, so whichever table is showing advances the sequence when
            // it finishes.
            tab.OnAllFiguresOnTabChecked += SetNextTab;
        }     
    }

    private void SetNextTab()
    {
        _checkedTabsCount++;
        // Trace: the Start call makes the count 1, and the first and second completions make it 2
        // and 3, each showing a new table. The third completion makes it 4, which is over 3, so
        // Done starts.
        if (_checkedTabsCount > _targetCheckedTabsCount)
        {
            StartCoroutine(Done());
        }
        else
        {
            _currentTab = _randomizedTabs.Get();
            _currentTab.ShowTab();
        }        
    }

    private IEnumerator Done()
    {
        AudioController.Release(StreamGroup.VOICE);
        float delay = OBTAVEL.Audio.AudioControllerBase.PlayVoice("hp-81");
        
        AudioController.PlaySound("Yspeshno vupolneno");
        ManagerWinLevel.instance.PanelShow();
        

        // The win sound and panel start together with the voice line. The scene changes only after
        // the voice's length has passed, and the glass rim and cabinet state are written around
        // the switch.
        yield return new WaitForSeconds(delay);
        BufferManager.SetVar(BufferManagerVars.GlassRim, GlassRimType.Empty);
        SceneLoader.SwitchToScene(Scenes.OculistCabinet);
        BufferManager.SetVar(BufferManagerVars.CabinetState, "Final");
        _checkedTabsCount = 0;
    }

}
