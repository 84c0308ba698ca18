/*
 * Main menu. On start it plays the opening voice line and slides the language and promo panels
 * into place. Each button then sets the difficulty and any BufferManager state for its scene
 * before switching through SceneLoader. The two difficulty buttons share one rule for picking the
 * first scene and differ only in difficulty and analytics label.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using SceneManagement = OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : MonoBehaviour
{
	public RectTransform                        panelSettings;
	public RectTransform                        playButtons;
	public RectTransform                        btnPause;
	public RectTransform                        panelLang;
	public RectTransform                        panelPromo;
	
	private bool isSettings = true;

	private void Start()
	{
		AudioController.Play("hp-1").Group(StreamGroup.VOICE).Start();
		UIController.instance.Move(panelLang, new Vector2(75, -200), 0.25f);
		UIController.instance.Move(panelPromo, new Vector2(-400, 0), 0.25f);
	}
	
	public void BtnPause()
	{
	}

    /// <summary>
    /// On the first run the start scene is forced to Cabinet. After that, the stored StartScene
    /// chooses between Cabinet and WaitingRoom.
    /// </summary>
    public void Difficulty2()
    {
		if (BufferManager.GetVar<bool>(BufferManagerVars.IsFirstRunning))
			BufferManager.SetVar(BufferManagerVars.StartScene, StartScene.Cabinet );
		
		// Example: not a first run and a stored WaitingRoom gives Scenes.WaitingRoom; every value
		// other than Cabinet leads there too.
		var currentStart = BufferManager.GetVar<StartScene>(BufferManagerVars.StartScene);

		var nextScene = currentStart == StartScene.Cabinet ? Scenes.Cabinet : Scenes.WaitingRoom;
		
		SceneLoader.SwitchToScene(nextScene, SceneManagement.TransitionMethod.CrossFade);

        // Written after SwitchToScene has been called; Difficulty5 keeps the same order but writes
        // Medium.
        DifficultyController.instance.difficulty = (int)DifficultyController.DifficultyMode.Easy;
		AnalyticsManager.LogEvent(AnalyticsEvents.LevelStart, "Difficulty level - 2+");
	}

    public void Difficulty5()
    {
	    if (BufferManager.GetVar<bool>(BufferManagerVars.IsFirstRunning))
		    BufferManager.SetVar(BufferManagerVars.StartScene, StartScene.Cabinet );
	    
	    var currentStart = BufferManager.GetVar<StartScene>(BufferManagerVars.StartScene);

	    var nextScene = currentStart == StartScene.Cabinet ? Scenes.Cabinet : Scenes.WaitingRoom;

	    SceneLoader.SwitchToScene(nextScene, SceneManagement.TransitionMethod.CrossFade);
        DifficultyController.instance.difficulty = (int)DifficultyController.DifficultyMode.Medium;
		AnalyticsManager.LogEvent(AnalyticsEvents.LevelStart, "Difficulty level - 5+");
	}

    public void btnEyesTest()
    {
        DifficultyController.instance.difficulty = (int)DifficultyController.DifficultyMode.Easy;
        SceneLoader.SwitchToScene(Scenes.CheckEyes, SceneManagement.TransitionMethod.CrossFade);
	}

	public void btnDripEye()
	{
		DifficultyController.instance.difficulty = (int)DifficultyController.DifficultyMode.Easy;
		// The only switch here without a transition argument, so it uses whatever SwitchToScene
		// does when none is given.
		SceneLoader.SwitchToScene(Scenes.EyesDilator);
		
	}
   
    public void btnChooseLens()
	{
		DifficultyController.instance.difficulty = (int)DifficultyController.DifficultyMode.Easy;
		// Patient type is fixed to Dog before the switch to the lens-choice scene.
		BufferManager.SetVar(BufferManagerVars.PatientType,PatientType.Dog);
		SceneLoader.SwitchToScene(Scenes.ChooiceContactLenses, SceneManagement.TransitionMethod.CrossFade);
	}

    public void btnDaltonism()
    {
		DifficultyController.instance.difficulty = (int)DifficultyController.DifficultyMode.Easy;
		// Cabinet state is reset to "Start" before entering the daltonism scene.
		BufferManager.SetVar(BufferManagerVars.CabinetState,"Start");
		SceneLoader.SwitchToScene(Scenes.Daltonism, SceneManagement.TransitionMethod.CrossFade);
	}

	public void CyberLens()
	{
		DifficultyController.instance.difficulty = (int)DifficultyController.DifficultyMode.Easy;
		SceneLoader.SwitchToScene(Scenes.CyberneticEye, SceneManagement.TransitionMethod.CrossFade);
	}

	public void BlurSymbol()
	{
		// Leaves the difficulty at whatever value an earlier choice set.
		SceneLoader.SwitchToScene(Scenes.BlurSymbol, SceneManagement.TransitionMethod.CrossFade);
	}

	public void ClearSave()
	{
		// Deletes every PlayerPrefs key, including the lens unlock flags that UILock writes.
		PlayerPrefs.DeleteAll();
	}
}
