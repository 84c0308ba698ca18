// Part of the player: the EyesDilatorDelete scene's set-up: the eye with the dilator on it
// (DilatorOnEye, hidden once the dilator is taken off), the touchable Dilator with its nozzle, the
// serviette tagged "Serviete" with the dilator's place on it, DilatorDeleteController, the win
// panel and the pause menu.
using UnityEngine;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void EyesDilatorDelete()
        {
            FromMenu();
            Add<CameraAspect>(MainCamera().gameObject, "aspectSizeFullHD", 4.2f, "aspectSize4to3", 5.6f);
            WinLevel();
            var eye = Shown("Eye", null, 2f, 0f, 4f, 2f);
            var on_eye = Shown("DilatorOnEye", eye.transform, 0f, 0f, 3f, 1f);
            var serviette = Touchable("Serviete", null, -5f, -3f, 3f, 2f, "Serviete");
            Tool<DilatorOpen>("Dilator", null, 2f, 0f, 3f, 3f, 1f, 0f, -1.7f, Obj("DilatorPlace", serviette.transform).transform);
            Add<DilatorDeleteController>(Obj("DilatorDeleteController"), "panelDilator", Obj("PanelDilator"), "dilator", on_eye,
                "eyeAnimator", Add<Animator>(eye, "runtimeAnimatorController", States("Eye", "Dilated", "diltorDelete")));
            DilatorPause();
        }
    }
}
