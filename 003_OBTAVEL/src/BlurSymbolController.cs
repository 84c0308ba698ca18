/*
 * Runs a symbol-recognition round: each task fills the answer buttons with random symbol skins and
 * shows one of them in the field of view. A button press is checked once, the verdict and the
 * symbol's name are voiced, and everything hides before the next task. Correct answers accumulate,
 * and wrong ones neither count nor reset the total. When the total reaches the limit, a finishing
 * sequence waits for voice to end, shows the win panel, stores cabinet state and loads the oculist
 * cabinet scene.
 */
using OBTAVEL;
using OBTAVEL.Audio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlurSymbolController : MonoBehaviour
{
    /// <summary>
    /// Number of correct answers that ends the exercise; with 4, the fourth correct press starts
    /// Done.
    /// </summary>
    [SerializeField] private int maxAmountSymbol = 4;
    [SerializeField] MeshRenderer _mesh;
    [SerializeField] private float _switchDuration;
    [SerializeField] private AvaliableSymbolsPanel _avaliableSymbolsPanel;
    [SerializeField] private BluredFieldOfView _fieldOfView;
    [SerializeField] private List<BluredSymbolSkin> _avaliableSymbols;
    private Extensions.RandomList<BluredSymbolSkin> _randomizedSymbolsSkin;
    private List<BluredSymbolSkin> _skinsToChoise;
    private List<Sprite> _currentActiveSybols;
    private int _counterCorrectlySymbol;
    private bool _isChecking;

    private void Awake()
    {
        // Draws the mesh at order 100 on the Default layer, above lower orders on that layer.
        _mesh.sortingLayerName = "Default";
        _mesh.sortingOrder = 100;
        // The first task is built in Awake; presses are only handled once Start subscribes
        // CheckChoise.
        Initialize();
    }

    private void Start()
    {
        _avaliableSymbolsPanel.OnSomeButtonClicked += CheckChoise;
    }

    /// <summary>
    /// Waits until no voice is playing before the win panel, so the last symbol name is not cut
    /// off.
    /// </summary>
    IEnumerator Done()
    {
        var stream = AudioController.GetGroup(StreamGroup.VOICE);
        yield return new WaitUntil(() => !stream.IsSoundPlayingAny());
        ManagerWinLevel.instance.PanelShow();
        AudioController.PlaySound("Yspeshno vupolneno", StreamGroup.FX);
        // The number returned by PlayVoice is used as the seconds to wait before leaving the
        // scene.
        yield return new WaitForSeconds(AudioControllerBase.PlayVoice("hp-18"));
        // Both values are written before the scene switch so the next scene can read them.
        BufferManager.SetVar(BufferManagerVars.CabinetState, "Final");
        BufferManager.SetVar(BufferManagerVars.GlassRim, GlassRimType.Empty);       
        SceneLoader.SwitchToScene(Scenes.OculistCabinet);
    }

    private void Initialize()
    {
        _randomizedSymbolsSkin = new Extensions.RandomList<BluredSymbolSkin>(_avaliableSymbols);
        _avaliableSymbolsPanel.InitPanel();
        _fieldOfView.Intialize();
        _skinsToChoise = new List<BluredSymbolSkin>();
        CreateNewChoiseTask();
    }

    private void CreateNewChoiseTask()
    {
        AudioController.Release(StreamGroup.VOICE);
        var taskSound = AudioControllerBase.PlayVoice("hp-15");
        _skinsToChoise.Clear();

        // One skin is drawn per panel button, so the list length always equals the button count.
        for (int i = 0; i < _avaliableSymbolsPanel.PanelButtonsCount; i++)
        {
            _skinsToChoise.Add(_randomizedSymbolsSkin.Get());
        }
        _avaliableSymbolsPanel.SetButtonsImages(_skinsToChoise);
        _avaliableSymbolsPanel.Show(_switchDuration);
        // The target is picked from the skins just placed on the buttons, so one button always
        // holds the right answer.
        _fieldOfView.SetSymbol(_skinsToChoise[Random.Range(0, _skinsToChoise.Count)]);
        _fieldOfView.ShowSymbol(_switchDuration);
    }

    private void HideChoise()
    {
        _avaliableSymbolsPanel.Hide(_switchDuration);
        _fieldOfView.HideSymbol(_switchDuration);
    }

    private void CheckChoise(BluredSymbolSkin skinToCheck)
    {
        // One answer a task: a press while the verdict plays is ignored.
        if (_isChecking)
            return;
        _isChecking = true;
        StartCoroutine(CheckChoiseResult(skinToCheck));
    }

    /// <summary>
    /// Compares the pressed skin with the shown symbol by reference, tints the view green or red
    /// and voices the verdict. It then voices the symbol's name, hides the panel and symbol and
    /// resets the camera.
    /// </summary>
    private IEnumerator CheckChoiseResult(BluredSymbolSkin skinToCheck)
    {
        AudioController.PlaySound("knopka", StreamGroup.FX);
       
        string resultSpeech = string.Empty;
        Color resultCameraColor = Color.black;
        if (_fieldOfView.CurrentSymbol == skinToCheck)
        {
            resultSpeech = "hp-16";
            resultCameraColor = Color.green;
            // Only correct answers increase the counter; a wrong one just leads to a new task.
            _counterCorrectlySymbol++;
        }
        else
        {
            resultSpeech = "hp-19";
            resultCameraColor = Color.red;
        }

        _fieldOfView.SetCameraColor(resultCameraColor, 1f);
        AudioController.Release(StreamGroup.VOICE);
        yield return AudioControllerBase.Play(resultSpeech).Group(StreamGroup.VOICE).Wait();
        // The symbol's name is spoken after either verdict, so a wrong guess still teaches the
        // answer.
        yield return AudioControllerBase.Play(_fieldOfView.CurrentSymbol.SymbolNamePhrase).Group(StreamGroup.VOICE).Wait();
        _fieldOfView.HideSymbol(_switchDuration);
        _fieldOfView.ResetCamera(_switchDuration);
        _avaliableSymbolsPanel.Hide(_switchDuration);
        // Waits out the hide animations so a new task never appears while the old one is fading.
        yield return new WaitForSeconds(_switchDuration);
        if (_counterCorrectlySymbol >= maxAmountSymbol)
        {
            // _isChecking stays true here, so no further presses are handled once the goal is met.
            StartCoroutine(Done());
            yield break;
        }
        else
        {
            _isChecking = false;
            CreateNewChoiseTask();
        }
    }
}
