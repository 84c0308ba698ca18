/*
 * Chooses the next minigame scene from static state that lasts for the whole app session. Without
 * the SKU_ADMOB purchase it alternates the paid lens scene with free scenes, and the run of free
 * scenes alternates between 1 and 2. Once purchased, it picks randomly from all five scenes and
 * redraws while the pick equals the previous scene.
 */
using System.Collections.Generic;
using Extensions;
using OBTAVEL;
using OBTAVEL.Minigames;
using OBTAVEL.IAP;

public class LevelSequenceController
{
    private static List<Scenes> _avaliableGameScenes;
    private static RandomList<Scenes> _randomizedAvaliableScenes;

    private static List<Scenes> _scenesWithoutPurchase;
    private static RandomList<Scenes> _randomzedScenesWithoutPurchase;

    private static int _randomizedloadedScenesCount = 1;
    private static int _paidSceneValue = 1;
    private static Scenes _previousScene;

    private static Scenes _paidScene = Scenes.ChooiceContactLenses;

    static LevelSequenceController()
    {
        _avaliableGameScenes = new List<Scenes>() {
            Scenes.CheckEyes,
            Scenes.EyesDilator,
            Scenes.ChooiceContactLenses,
            Scenes.Daltonism,
            Scenes.BlurSymbol,
        };

        _randomizedAvaliableScenes = new RandomList<Scenes>(_avaliableGameScenes);

        _scenesWithoutPurchase = new List<Scenes>() {
            Scenes.CheckEyes,
            Scenes.EyesDilator,
            Scenes.Daltonism,
            Scenes.BlurSymbol,
        };

        _randomzedScenesWithoutPurchase = new RandomList<Scenes>(_scenesWithoutPurchase);
    }

    public static Scenes GetNextScene()
    {
        Scenes result = _paidScene;

        if (!BillingManager.IsProductPurchased(Products.SKU_ADMOB))
        {
            // Starting at count 1 and value 1, successive calls give: paid, free, free, paid,
            // free, paid, free, free, paid.
            if(_randomizedloadedScenesCount < _paidSceneValue) {
                result = _randomzedScenesWithoutPurchase.Get();
                _randomizedloadedScenesCount++;
            } else {
                _randomizedloadedScenesCount = 0;
                _paidSceneValue = (_paidSceneValue == 2) ? 1 : 2;
                result = _paidScene;
            }
        } else {
            result = GetUniqueRandomizedScene(_previousScene);
        }

        // Recorded on both paths so the purchased path can avoid repeats.
        _previousScene = result;
        return result;
    }

    private static Scenes GetUniqueRandomizedScene(Scenes previousScene)
    {
        var nextScene = _randomizedAvaliableScenes.Get();

        while(nextScene == _previousScene) {
            nextScene = _randomizedAvaliableScenes.Get();
        }

        return nextScene;
    }
}
