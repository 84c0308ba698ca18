// Part of the player: the MainMenu scene's set-up: the intro cartoon (door, patient, doctor with
// her eyes), the menu canvas with its age, settings (sound and vibration toggles, language) and
// debug buttons, and the objects the mini-games keep from the menu (UIController with
// DifficultyController, ManagerMiniGame, ManagerRewardedVideo).
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.Localization;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void MainMenu()
        {
            var camera = MainCamera(3f);
            camera.transform.position = new Vector3(2f, 1f, -10f);

            MenuObjects();

            var door = Shown("Door", null, -4f, 0f, 2f, 4f);
            Add<Animator>(door, "runtimeAnimatorController", States("Door", "Closed", "FastOpen", "Close"));
            var patient = Shown("Patient", null, -6f, -1f, 2f, 3f);
            Add<Animator>(patient, "runtimeAnimatorController", States("Patient", "PatientsWalk", "PatientsIdle"));
            var doctor = Shown("Doctor", null, 3f, -1f, 3f, 3f);
            Add<Animator>(doctor, "runtimeAnimatorController", States("Doctor", "pepa_zastolom", "HeadUp").On("isHeadUp=true", "HeadUp").On("isHeadUp=false", "pepa_zastolom"));
            var eyes = Obj("Eyes", doctor.transform, 0f, 1f);
            Add<EYES>(doctor, "reference", eyes.transform, "Pupils", Of(Obj("PupilR", eyes.transform, 0.2f).transform,
                Obj("PupilL", eyes.transform, -0.2f).transform, Obj("AlignR", eyes.transform, 0.2f).transform, Obj("AlignL", eyes.transform, -0.2f).transform));
            var pointer = Shown("Pointer", null, 1f, 2f, 0.5f, 0.5f);
            var name = Shown("DoctorName", null, 0f, 6f, 4f, 1f);
            Add<MainMenuController>(Obj("Cartoon"), "doorAnim", door.GetComponent<Animator>(), "doctorAnim", doctor.GetComponent<Animator>(),
                "patient", patient.GetComponent<Animator>(), "pointer", pointer, "nameEyeDoctor", name);

            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            var menu = Add<UIMainMenu>(canvas.gameObject);
            var old_menu = Add<MainMenu>(canvas.gameObject);
            var cheat = Add<Cheat>(canvas.gameObject);
            var play = UI("PlayButtons", canvas);
            Button("Play2+", play, menu.Difficulty2);
            UI("PlayLabel", play).gameObject.AddComponent<LanguageText>();
            Button("Play5+", play, menu.Difficulty5);
            var settings = UI("Settings", canvas, -340f, -75f);
            foreach (var toggle in new[] { AudioToggle.Toggles.Sounds, AudioToggle.Toggles.Vibro })
                Add<AudioToggle>(UI(toggle.ToString(), settings).gameObject, "ToggleType", toggle);
            var languages = UI("Languages", canvas, -75f, -200f);
            UI("NextLanguage", languages).gameObject.AddComponent<LangButton>();
            var promo = UI("Promo", canvas);
            var pause = Button("SettingsButton", canvas, old_menu.BtnPause).GetComponent<RectTransform>();
            var debug = UI("Debug", canvas);
            Button("EyesTest", debug, menu.btnEyesTest);
            Button("DripEye", debug, menu.btnDripEye);
            Button("ChooseLens", debug, menu.btnChooseLens);
            Button("Daltonism", debug, menu.btnDaltonism);
            Button("CyberLens", debug, menu.CyberLens);
            Button("BlurSymbol", debug, menu.BlurSymbol);
            Button("ClearSave", debug, menu.ClearSave);
            Button("Play", debug, old_menu.BtnPlay);
            Button("CheatUp", debug, cheat.BtnUp);
            Button("CheatDown", debug, cheat.BtnDown);
            foreach (var button in canvas.GetComponentsInChildren<Button>(true))
                button.gameObject.AddComponent<ButtonClickSound>();
            Set(menu, "panelSettings", settings);
            Set(menu, "playButtons", play);
            Set(menu, "btnPause", pause);
            Set(menu, "panelLang", languages);
            Set(menu, "panelPromo", promo);
            Set(old_menu, "panelSettings", settings);
            Set(old_menu, "btnPlay", play);
            Set(old_menu, "btnPause", pause);
            Set(old_menu, "panelLang", languages);
        }
    }
}
