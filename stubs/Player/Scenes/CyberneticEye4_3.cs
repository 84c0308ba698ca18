// Part of the player: the CyberneticEye4_3 scene's set-up, the older cybernetic eye: the eye, the
// view camera with its blur and colour filter, the eye view camera with its dials ("BlurDial",
// "NoiseDial", each with a clean step), the doctor (Evdavio), the canvas with the blur and
// colour sliders ("SliderBlur", "SliderColor", four slots each), the background colour buttons
// ("Red", "Blue", "Green", "Black") and the circle canvases, the win panel and the event hub.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void CyberneticEye4_3()
        {
            FromMenu();
            MainCamera();
            WinLevel();
            Add<EventManager>(Obj("EventManager"));
            var view = Obj("ViewCamera");
            view.AddComponent<Camera>();
            Add<CiberneticEyeView>(ViewCamera("EyeViewCamera"), "_noiseSlider", Dial("NoiseDial", 6f), "_avaliableNoiseSkins", NoiseSkins(0), "_blurSlider", Dial("BlurDial", -6f), "_avaliableBlurSkins", BlurSkins(0));
            Add<PlayerCyberLense>(Obj("Evdavio"), "animEvdavio", Add<Animator>(Shown("Doctor", null, -4f, -2f, 2f, 3f), "runtimeAnimatorController", States("Doctor", "Idle", "Row1", "Row2", "Row3", "Row4")));
            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            var panels = Each(3, i => Add<Animator>(UI(i == 0 ? "CanvasMain" : "CanvasCircleEye" + i, canvas).gameObject, "runtimeAnimatorController", States("Circle", "Turn")).gameObject);
            var ui = Add<UICyberneticEye>(canvas.gameObject, "canvasMain", panels[0], "canvasCircleEye1", panels[1], "canvasCircleEye2", panels[2], "circle", UI("Circle", canvas));
            foreach (var colour in Of("Red", "Blue", "Green", "Black"))
                Button(colour, canvas, Call(ui, "Btn" + colour));
            var sliders = Each(2, i => Add<Slider>(UI(i == 0 ? "SliderBlur" : "SliderColor", canvas, 0f, -100f * i).gameObject, "maxValue", 3f, "wholeNumbers", true));
            for (int i = 0; i < 2; i++)
                Add<SlidersPair>(sliders[i].gameObject, "_opositeSlider", sliders[1 - i], "_movingNoiseCoeficient", 0.2f);
            Add<CyberneticEyeController>(Obj("CyberEye"), "backgroundPanel", Each(2, i => Shown("Background" + i, null, 8f * i - 4f, 0f, 8f, 10f).GetComponent<SpriteRenderer>()),
                "listSpriteBlur", Each(4, i => UI("BlurSlot" + i, sliders[0].transform, 50f * i).gameObject.AddComponent<Image>()),
                "listSpriteColor", Each(4, i => UI("ColorSlot" + i, sliders[1].transform, 50f * i).gameObject.AddComponent<Image>()),
                "blur", view.AddComponent<UnityStandardAssets.ImageEffects.Blur>(), "color", view.AddComponent<CameraFilterPack_Color_RGB>(),
                "cyberLensAnim", Add<Animator>(Obj("Eye"), "runtimeAnimatorController", States("Eye", "cyberLens", "cyberLensBack")),
                "sliderColor", sliders[1].GetComponent<RectTransform>(), "sliderBlur", sliders[0].GetComponent<RectTransform>(),
                "circleEye", Obj("CircleEye").transform, "mesh", Obj("View").AddComponent<MeshRenderer>());
        }
    }
}
