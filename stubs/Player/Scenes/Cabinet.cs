// Part of the player: the Cabinet scene's set-up: the doctor at her desk (PeppasController), the
// camera that zooms in, the ringing phone, the case and phone she hides, and the skip button.
using UnityEngine;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void Cabinet()
        {
            FromMenu();
            var camera = MainCamera();
            Add<Animator>(camera.gameObject, "runtimeAnimatorController", States("Camera", "Wide", "Zoom", "Revert"));
            var phone = Shown("Phone", null, 2f, 0f);
            Add<Animator>(phone, "runtimeAnimatorController", States("Phone", "Still", "Ringing").On("isCall=true", "Ringing").On("isCall=false", "Still"));
            var doctor = Shown("Doctor", null, 0f, -1f, 3f, 3f);
            Add<Animator>(doctor, "runtimeAnimatorController", States("Doctor", "Idle", "Talking", "CallAnswer", "Run")
                .On("isTalking=true", "Talking").On("isTalking=false", "Idle").On("isCallAnswer=true", "CallAnswer").On("isRun=true", "Run"));
            Add<PeppasController>(doctor, "camerasAnimator", camera.GetComponent<Animator>(), "phonesAnimator", phone.GetComponent<Animator>(),
                "caseHide", Shown("Case", null, -2f, 0f), "phoneHide", Shown("PhoneInHand", doctor.transform, 1f, 0f));

            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            var ui = Add<UICabinet>(canvas.gameObject);
            Set(ui, "btnSkip", Button("Skip", canvas, ui.BtnSkip).GetComponent<RectTransform>());
        }
    }
}
