// Part of the player: the EyesDilator scene's set-up: the eye tagged "Eye", the dilator panel with
// the dilator (its nozzle and resting point), DilatorController and the pause menu.
using UnityEngine;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void EyesDilator()
        {
            FromMenu();
            Add<CameraAspect>(MainCamera().gameObject, "aspectSizeFullHD", 4.2f, "aspectSize4to3", 5.6f);
            var eye = Touchable("Eye", null, 2f, 0f, 4f, 2f, "Eye");
            var panel = Obj("PanelDilator");
            Tool<Dilator>("Dilator", panel.transform, -5f, 0f, 3f, 3f, 0.2f, 0f, -1.7f);
            Add<DilatorController>(Obj("DilatorController"), "panelDilator", panel, "eyeAnim", Add<Animator>(eye, "runtimeAnimatorController", States("Eye", "Closed", "Dilator")));
            DilatorPause();
        }

        /// <summary>A touchable tool of w x h units at a scale, with its nozzle at a local offset and
        /// its point (by default its resting place).</summary>
        static T Tool<T>(string name, Transform parent, float x, float y, float w, float h, float scale, float nozzle_x, float nozzle_y, Transform point = null) where T : Component
        {
            var go = Touchable(name, parent, x, y, w, h);
            go.transform.localScale = Vector3.one * scale;
            return Add<T>(go, "point", point ?? Obj(name + "Point", parent, x, y).transform, "nozzle", Obj("Nozzle", go.transform, nozzle_x, nozzle_y).transform);
        }

        /// <summary>A sprite of w x h units with a box collider of its size, tagged if a tag is given.</summary>
        static GameObject Touchable(string name, Transform parent, float x, float y, float w, float h, string tag = null)
        {
            var go = Shown(name, parent, x, y, w, h, true);
            go.GetComponent<BoxCollider2D>().size = new Vector2(w, h);
            go.tag = tag ?? go.tag;
            return go;
        }

        /// <summary>UIEyesDilatorPause on a canvas: the pause button, the panel with Resume and
        /// ToMainMenu, the touch blocker.</summary>
        static void DilatorPause()
        {
            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            var pause = Add<UIEyesDilatorPause>(canvas.gameObject, "_pauseDuration", 0.25f, "_pauseButtonShownAnchoredPos", new Vector2(-50f, -50f),
                "_pauseButtonHiddenAnchoredPos", new Vector2(50f, -50f), "_pausePanelShownAnchoredPos", new Vector2(-50f, 0f), "_pausePanelHiddenAnchoredPos", new Vector2(50f, 0f));
            var blocker = UI("TouchBlocker", canvas).gameObject;
            blocker.SetActive(false);
            Set(pause, "_touchBlocker", blocker);
            Set(pause, "_pauseButton", Button("PauseButton", canvas, pause.BtnPause).GetComponent<RectTransform>());
            var panel = UI("PausePanel", canvas, 50f, 0f);
            Button("Resume", panel, pause.BtnResume);
            Button("ToMainMenu", panel, pause.BtnMainMenu);
            Set(pause, "_pausePanel", panel);
        }
    }
}
