// Part of the player: the CheckEyes scene's set-up: the monocle lenses ("Lens1".."Lens5", each
// with its serviette) over the blurred back, the effect camera with its six filters and the effect
// lens; the hippo with its pointer and row states; two chart prefabs ("Chart1", "Chart2") of five
// rows of symbols, the circle marking the asked symbol, the chart-select panel and the symbol
// buttons ("Symbol1".."Symbol4", in the row's order); the win panel and the pause menu.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void CheckEyes()
        {
            FromMenu();
            MainCamera();
            WinLevel();
            Add<CircleRotation>(Shown("Circle", null, 0f, 0f, 2f, 2f));

            var effects = Obj("EffectCamera", null, 0f, 0f, -10f);
            Add<Camera>(effects);
            Add<CameraFilterPack_Distortion_Water_Drop>(effects);
            Add<CameraFilterPack_Distortion_Lens>(effects);
            Add<CameraFilterPack_Blur_GaussianBlur>(effects);
            Add<CameraFilterPack_Pixelisation_OilPaint>(effects);
            Add<CameraFilterPack_Drawing_Manga_Color>(effects);
            Add<CameraFilterPack_Blur_Steam>(effects);
            var lense = Obj("EffectLense");
            Add<MeshRenderer>(lense);
            var back = Shown("BluredBack", null, 0f, 0f, 18f, 10f);
            back.layer = 8;
            var panel = Obj("Lenses", null, 0f, -3f);
            var lenses = Each(5, i =>
            {
                var lens = Shown("Lens" + (i + 1), panel.transform, 3f * i - 6f, 0f, 1.5f, 1.5f, true);
                lens.transform.localScale = Vector3.one * 0.2f;
                Add<Animator>(lens, "runtimeAnimatorController", States("Lens", "Idle", "Play").On("isPlay=true", "Play").On("isPlay=false", "Idle"));
                Add<TouchableObject>(lens, "_movingSpeed", 10f, "_reachedOffset", 0.5f);
                return Add<Dandruff>(lens, "serviette", Add<Serviette>(Shown("Serviette", lens.transform, 0.1f)), "point", Obj("Point", lens.transform).transform);
            });
            var lenses_step = Add<DandrufController>(Obj("DandrufController"), "_dandruffEffectCamera", effects.GetComponent<Camera>(),
                "_dandruffEffectLense", lense, "_panelWithDandruffs", panel.transform, "_bluredBack", back, "_availableDandruff", lenses);

            // Each row state points for a second, then holds; talking runs on layer 1.
            var states = new RuntimeAnimatorController("Hippo").AddState("Idle").AddState("StopTalk", 1f, null, 1).AddState("UlupatogoTalkMouth", 1f, null, 1).AddState("Point");
            for (int r = 1; r <= 5; r++)
                states.AddState("Row" + r, 1f, "Point", 0, ScriptableObject.CreateInstance<SymbolPointerBehaviour>());
            var hippo = Shown("Hippo", null, -5f, -1f, 3f, 4f);
            var hand = Obj("Hand", hippo.transform, 1f, 1f);
            var pointer = Obj("Pointer", hippo.transform, 1f, 1f);
            var parts = Each(2, i => Obj("PointerPart" + i, pointer.transform).transform);
            Add<CheckEyesPointer>(pointer, "_objectToSync", hand.transform, "_pointerEnd", Obj("PointerEnd", pointer.transform, 0f, 3f).transform,
                "_idlePointerPos", hand.transform, "_pointerParts", parts, "_maxPartYPosition", 2f, "_smothSpeed", 5f);
            var doctor = Add<EvdavioControllerCheckEyes>(hippo, "_animator", Add<Animator>(hippo, "runtimeAnimatorController", states),
                "_pointer", pointer.GetComponent<CheckEyesPointer>(), "_idlePointerPos", hand.transform);

            // Rows of 2, 3, 3, 4 and 4 symbols, smaller going down; the code names no symbol
            // sounds, so each symbol's is an existing voice clip.
            var names = Of("Apple", "Car", "Duck", "Star");
            var charts = Each(2, c =>
            {
                var chart = Obj("Chart" + (c + 1));
                var table = Add<Table>(chart);
                for (int r = 1; r <= 5; r++)
                    Set(table, "_row" + r + "Symbols", Each(2 + r / 2, s =>
                    {
                        var symbol = Shown(names[(s + c + r) % 4], chart.transform, s - 1.5f, 3f - 1.2f * r, 1.2f - 0.2f * r, 1.2f - 0.2f * r);
                        Add<SoundSymbol>(symbol, "nameSound", "hp-16");
                        var item = new CheckEyeSymbol();
                        Set(item, "_symbolPosition", symbol.transform);
                        Set(item, "_pointerCoeficient", 2.4f - 0.4f * r);
                        return item;
                    }));
                return EngineLoop.MakeAsset(chart);
            });

            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            var ui = Add<UITableSelect>(canvas.gameObject, "_hiddenPanelAnchoredPos", new Vector2(0f, 900f), "_hiddenSymbolsPanelAnchoredPos", new Vector2(0f, -300f),
                "_shownSymbolsPanelAnchoredPos", new Vector2(0f, 100f));
            var pause = PauseMenu<UICheckEyesPause>(canvas);
            var choice = UI("ChartPanel", canvas, 0f, 900f);
            choice.gameObject.SetActive(false);
            for (int c = 1; c <= 2; c++)
            {
                string chart = "Chart" + c;
                Button(chart, choice, () => ui.GetTableName(chart));
            }
            var symbols = UI("SymbolPanel", canvas, 0f, -300f);
            var buttons = Each(4, i => Add<ButtonSymbol>(Button("Symbol" + (i + 1), symbols).gameObject));
            Set(ui, "panelTable", choice);
            Set(ui, "panelSymbol", symbols);
            Set(ui, "btnPause", pause.btnPause);
            var select = Add<SelectSymbolController>(Obj("SelectSymbolController"), "_tableSpawnPoint", Obj("ChartPoint", null, 2f, 0f).transform,
                "_availableTablesPrefabs", charts, "buttons", buttons, "_hippoController", doctor, "_symolsButtonsPanel", ui);

            Add<MainManager>(Obj("MainManager"), "_hippoController", doctor, "_selectSymbolController", select, "_selectDandruffController", lenses_step,
                "table", Shown("Desk", null, 0f, -4f, 18f, 2f), "blueBackground", Shown("BlueBackground", null, 0f, 0f, 18f, 10f),
                "monocleView", Shown("MonocleView", null, 0f, 0f, 4f, 4f), "uiTableSelect", ui);
        }
    }
}
