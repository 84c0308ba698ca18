// Part of the player: the CyberneticEye scene's set-up: the eye (opening and closing states), the
// view mesh and the view camera with its blur and TV-noise issues, a dial for each issue
// ("BlurDial", "NoiseDial"), the pointer, three symbols, two aims sweeping over them
// ("HorizontalAim", "VerticalAim"), the win panel and the pause menu.
using UnityEngine;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void CyberneticEye()
        {
            FromMenu();
            MainCamera();
            WinLevel();
            var eye = Add<Animator>(Obj("Eye"), "runtimeAnimatorController", new RuntimeAnimatorController("Eye").AddState("cyberLens", 2f).AddState("cyberLensBack"));
            var view = ViewCamera("ViewCamera");
            var blur = Issue<CyberneticViewBlur>(view, Dial("BlurDial", -6f), "_avaliableBlurSkins", BlurSkins(-1));
            var noise = Issue<CyberneticViewNoise>(view, Dial("NoiseDial", 6f), "_avaliableNoiseSkins", NoiseSkins(-1));
            var pointer = Shown("Pointer", null, 0f, 4f);
            Add<Pointer>(pointer, "_pointerHead", Obj("PointerHead", pointer.transform, 0f, -0.5f).transform, "_movingDuration", 1f);
            var borders = Of(Obj("AimLeft", null, -5f).transform, Obj("AimRight", null, 5f).transform, Obj("AimTop", null, 0f, 4f).transform, Obj("AimBottom", null, 0f, -2f).transform);
            var aims = Each(2, i =>
            {
                var aim = Shown(i == 0 ? "HorizontalAim" : "VerticalAim", null, 0f, -4f, 0.6f, 0.6f, true);
                aim.GetComponent<SpriteRenderer>().enabled = aim.GetComponent<Collider2D>().enabled = false;
                var focus = Obj(aim.name + "Focus", aim.transform);
                focus.SetActive(false);
                return Add<CiberneticAim>(aim, "_orientation", (CiberneticSightOrientation)i, "_movingSpeed", 2f, "_focusSeed", 4f, "_background", focus,
                    "_leftAimBorder", borders[0], "_rightAimBorder", borders[1], "_topAimBorder", borders[2], "_bottomAimBorder", borders[3]);
            });
            Add<CiberneticEyeTuningController>(Obj("EyeTuning"), "_viewMesh", Obj("View").AddComponent<MeshRenderer>(), "_pointer", pointer.GetComponent<Pointer>(), "_eyeAnimator", eye,
                "_viewIssues", Of<CyberneticViewIssue>(blur, noise), "_aimsToTune", aims, "_aimsTuningOffset", 0.5f,
                "_avaliableSymbols", Each(3, i =>
                {
                    var symbol = Shown("Symbol" + i, null, 3f * i - 3f, 1f);
                    return New<TuningSymbol>("_symobolPoint", symbol.transform, "_backlight", symbol.GetComponent<SpriteRenderer>());
                }));
            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            PauseMenu<UIPauseCybernetic>(canvas);
        }

        /// <summary>A camera with the blur and TV-noise effects the views switch.</summary>
        static GameObject ViewCamera(string name)
        {
            var view = Obj(name);
            view.AddComponent<Camera>();
            view.AddComponent<UnityStandardAssets.ImageEffects.Pixelation>();
            view.AddComponent<UnityStandardAssets.ImageEffects.Blur>();
            view.AddComponent<CameraFilterPack_TV_Vintage>();
            view.AddComponent<CameraFilterPack_TV_Chromatical>();
            view.AddComponent<CameraFilterPack_TV_Videoflip>();
            return view;
        }

        /// <summary>A dial of four steps (given out of order) with its light.</summary>
        static RadialPointer Dial(string name, float x)
        {
            var dial = Shown(name, null, x, -2f, 2f, 2f, true);
            var center = Obj(name + "Center", dial.transform);
            return Add<RadialPointer>(dial, "_center", center.transform, "_pointer", Obj(name + "Needle", center.transform).transform, "_dragDelta", 0.5f,
                "_light", Shown(name + "Light", dial.transform, 0f, 1.2f, 0.3f, 0.3f).GetComponent<SpriteRenderer>(),
                "_correctLightColor", new Color32(0, 255, 0, 255), "_incorrectLightColor", new Color32(255, 0, 0, 255),
                "_avaliablePointerSteps", Each(4, i => New<PointerStep>("_centerRotationZ", 45f - 30f * ((i + 2) % 4), "_pointerRotationZ", 30f * i, "_pointerPositionX", 0.5f)));
        }

        /// <summary>A view issue on the view camera with its skins, its dial and the points the
        /// tutorial finger drags through, down across the dial.</summary>
        static T Issue<T>(GameObject view, RadialPointer dial, string skins_field, object skins) where T : CyberneticViewIssue
        {
            return Add<T>(view, "_skinSlider", dial, skins_field, skins,
                "_tutorialPoints", Of(Obj(dial.name + "TipTop", dial.transform, 0f, 1f).transform, Obj(dial.name + "TipBottom", dial.transform, 0f, -1f).transform));
        }

        /// <summary>Four blur skins, all blurred but the one at index clean (none if -1).</summary>
        static ViewBlurSkin[] BlurSkins(int clean)
        {
            return Each(4, i => New<ViewBlurSkin>("_pixelationEnabled", i != 1 && i != clean, "_pixelationBlockCount", 40 * i, "_blurEnabled", i > 0 && i != clean, "_blurIteration", i + 1));
        }

        /// <summary>Four noise skins, all noisy but the one at index clean (none if -1).</summary>
        static EyeViewNoiseSkin[] NoiseSkins(int clean)
        {
            return Each(4, i => New<EyeViewNoiseSkin>("_vintageNoiseEnabled", i != 2 && i != clean, "_vintageDistortion", i + 1f, "_chromaticalNoiseEnabled", i > 1 && i != clean, "_videoFlipNoiseEnabled", i == 2 && i != clean));
        }
    }
}
