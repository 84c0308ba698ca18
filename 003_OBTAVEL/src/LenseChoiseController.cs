/*
 * Runs the scene where glasses are chosen for the patient whose type is read from a shared buffer
 * value. Start builds three item groups: rims and lenses are chained in a sequence, and the eye
 * group is unblocked when the lens group is shown. Either the sequence reaching its target or the
 * eye group reaching its target starts the finish coroutine. That coroutine blocks touch, marks
 * the cabinet final and loads the next scene based on the stored rim type. Purchase events are
 * forwarded to the items so they can refresh their bought state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.IAP;
using OBTAVEL.SceneManagement;
using UnityEngine;

public class LenseChoiseController : MonoBehaviour
{
    [SerializeField]
    private List<PatientChooiceLense> _avaliablePatients;

    [SerializeField]
    private Transform _rimsContainer;

    [SerializeField]
    private Transform _lensesContainer;

    [SerializeField]
    private List<GlassesRim> _avaliableRims;

    [SerializeField]
    private List<GlassesLense> _avaliableLenses;

    //cybernetic eye
    [SerializeField]
    private CyberneticEye _cyberneticEye;

    [SerializeField]
    private GameObject _touchBlocker;

    private PatientChooiceLense _currentPatient;
    private GlassesEnvironmentSequence _glassesChosingSequence;

    #region Implementation

    /// <summary>
    /// Copies into a new base-typed list because List&lt;T&gt; is not covariant and the groups take
    /// List&lt;GlassesEnvironment&gt;.
    /// </summary>
    private List<GlassesEnvironment> ConvertToGlassEnvironment<T>(List<T> listToConvert) where T : GlassesEnvironment
    {
        List<GlassesEnvironment> convertedList = new List<GlassesEnvironment>();

        for(int i = 0;i < listToConvert.Count; i++)
        {
            convertedList.Add(listToConvert[i]);
        }

        return convertedList;
    }

    #endregion
    
    private void OnDestroy()
    {
        BillingManagerBase.OnPurchaseSucceded -= UpdatePerchasedEnvironment;
    }
    
    private void Awake()
    {
        // The billing event is static, so the handler is removed in OnDestroy to stop calls to a
        // destroyed controller.
        BillingManagerBase.OnPurchaseSucceded += UpdatePerchasedEnvironment;
        
        foreach (var p in _avaliablePatients)
        {
            // Patients are initialized in Awake so they are ready before Start activates one of
            // them.
            p.Initialize();
        }
        
    }

    private void Start()
    {
        // Easy difficulty moves items by tapping; every other level uses dragging.
        var touchType = DifficultyController.instance.difficulty == (int)DifficultyController.DifficultyMode.Easy
            ? TouchType.Tap
            : TouchType.Drag;

        var patientType = BufferManager.GetVar<PatientType>(BufferManagerVars.PatientType);

        _currentPatient = GetNecessaryPatient(patientType);
        _currentPatient.gameObject.SetActive(true);

        var rimGlassesEnvironment = this.ConvertToGlassEnvironment(_avaliableRims);
        var rimsGroup = new GlassesEnvironmentGroup(rimGlassesEnvironment, _currentPatient, touchType,
            _rimsContainer);
        // The rims group has no target list, so the first rim installed reaches the target and
        // hides the group.
        rimsGroup.OnGroupTargetReached += rimsGroup.BlockGroup;

        var lenseGlassesEnvironment = this.ConvertToGlassEnvironment(_avaliableLenses);
        // Lenses get a randomly chosen purchased target, so only that lens, or a lens purchased
        // later, ends the sequence.
        var lenseGroup = new GlassesEnvironmentGroup(lenseGlassesEnvironment, _currentPatient, touchType,
            _lensesContainer, true);

        var cyberneticEyesList = new List<GlassesEnvironment>();
        cyberneticEyesList.Add(_cyberneticEye);
        // As the only item, the eye becomes its own target whatever its purchase state; the null
        // container means this group never moves.
        var eyeGroup = new GlassesEnvironmentGroup(cyberneticEyesList, _currentPatient, touchType, null, true);
        eyeGroup.OnGroupTargetReached += FinishChoise;

        lenseGroup.OnGroupShown += eyeGroup.UnblockGroup;

        // The eye group is left out of the sequence and follows the lens group through
        // OnGroupShown.
        _glassesChosingSequence = new GlassesEnvironmentSequence(new List<GlassesEnvironmentGroup>()
            {rimsGroup, lenseGroup});

        // The lens container already starts hidden, so this only blocks its items until the rims
        // group hides and the sequence slides lenses in.
        lenseGroup.BlockGroup();
        _glassesChosingSequence.OnSequenceReachedTarget += FinishChoise;
    }

    private PatientChooiceLense GetNecessaryPatient(PatientType typeToGet)
    {
        // Falls back to the first patient when none matches; First throws if the list is empty.
        var wantedPatientComponent = _avaliablePatients.FirstOrDefault(p => p.PatientType == typeToGet);

        if (wantedPatientComponent != null)
        {
            return wantedPatientComponent;
        }
        else
        {
            Debug.LogError("There is no patient with necessary type. First patient in list calld as current.");
            return _avaliablePatients.First();
        }
    }

    private void UpdatePerchasedEnvironment(ProductProperties prop)
    {
        for (int i = 0; i < _glassesChosingSequence.SequenceGroups.Count; i++)
        {
            var currentGroup = _glassesChosingSequence.SequenceGroups[i];

            for (int j = 0; j < currentGroup.AvaliableEnvironment.Count; j++)
            {
                var currentEnv = currentGroup.AvaliableEnvironment[j];
                currentEnv.CheckPurchase(prop.product);
            }
            
            // This sits inside the outer loop, so the eye is checked once per group, twice with
            // the two groups here.
            _cyberneticEye.CheckPurchase(prop.product);
        }
    }

    private void FinishChoise()
    {
        StartCoroutine(FinishCoroutine());
    }
    
    private IEnumerator FinishCoroutine()
    {
        // The touch blocker goes up first so no more items can be chosen while the exit plays.
        _touchBlocker.SetActive(true);
        BufferManager.SetVar(BufferManagerVars.CabinetState, CabinetState.Final.ToString());
        
        yield return new WaitForSeconds(1);
        
        // The stored rim type decides the route: the cybernetic eye leads to its own scene, and
        // any other type returns to the cabinet with the win panel.
        if (BufferManager.GetVar<GlassRimType>(BufferManagerVars.GlassRim) == GlassRimType.CyberneticEye)
        {
            float delay = AudioController.PlayVoice("hp-44");
            // Waits for the returned delay plus one second; a delay of 3 switches scenes 4 seconds
            // later.
            yield return new WaitForSeconds(delay + 1);
            
            SceneLoader.SwitchToScene(OBTAVEL.Scenes.CyberneticEye, TransitionMethod.Simple);
        }
        else
        {
            float delay = AudioController.PlayVoice("hp-27");
            OBTAVEL.AudioController.PlaySound("Yspeshno vupolneno", StreamGroup.FX, 1, false);
            ManagerWinLevel.instance.PanelShow();
            yield return new WaitForSeconds(delay + 1);
            
            SceneLoader.SwitchToScene(OBTAVEL.Scenes.OculistCabinet, TransitionMethod.Simple);
        }
    }
    
    /// <summary>
    /// Editor context-menu helper that deletes all PlayerPrefs.
    /// </summary>
    [ContextMenu("ClearPlayerPrefs")]
    public void ClearPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
    }
}
