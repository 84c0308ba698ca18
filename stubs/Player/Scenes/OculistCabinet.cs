// Part of the player: the OculistCabinet scene's set-up: the door, the doctor with her eyes and
// pens, the monitor (a rewarded video), the back key to the menu, one hidden patient of each type
// (eyes, halves, glasses with their skins, cyber lens) and the pause menu.
using UnityEngine;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void OculistCabinet()
        {
            FromMenu();
            MainCamera();
            var cabinet = Obj("OculistCabinet");
            var doors = Shown("Doors", cabinet.transform, -7f, 0f, 2f, 4f);
            Add<Animator>(doors, "runtimeAnimatorController", States("Doors", "Closed", "Opened").On("FastOpen", "Opened").On("Close", "Closed"));
            var patients = Obj("Patients", cabinet.transform);
            var doctor = Shown("Doctor", cabinet.transform, 4f, -1f, 3f, 3f);
            Add<Animator>(doctor, "runtimeAnimatorController", States("Doctor", "pepa_zastolom", "HeadUp", "Talk")
                .On("isHeadUp=true", "HeadUp").On("isHeadUp=false", "pepa_zastolom").On("isTalk=true", "Talk").On("isTalk=false", "pepa_zastolom"));
            var hand_pen = Shown("HandPen", doctor.transform, -1f, 0f, 0.5f, 0.2f);
            var table_pen = Shown("TablePen", cabinet.transform, 3f, -2f, 0.5f, 0.2f);
            Add<Monitor>(Shown("Monitor", cabinet.transform, 6f, 2f, 2f, 1.5f, true));
            Add<OBTAVEL.SceneManagement.SwitchBackToScene>(Obj("BackKey"), "target_scene", OBTAVEL.Scenes.MainMenu);
            hand_pen.SetActive(false);
            table_pen.SetActive(false);
            var typed = Each(5, i =>
            {
                var type = (PatientType)i;
                var patient = Shown(type.ToString(), patients.transform, -7f, -1f, 2f, 3f);
                patient.SetActive(false);
                var head = Obj("Head", patient.transform, 0f, 1f);
                var half_up = Shown("HalfUp", patient.transform, 0f, 0.5f, 2f, 1.5f);
                var half_down = Shown("HalfDown", patient.transform, 0f, -0.5f, 2f, 1.5f);
                var rim = Shown("GlassesRim", head.transform, 0f, 0f, 1f, 0.4f);
                rim.SetActive(false);
                var cyber = Shown("CyberLense", head.transform, 0.2f, 0f, 0.3f, 0.3f);
                cyber.SetActive(false);
                var skins = Each(5, s => New<GlassesSkin>("_rimType", (GlassRimType)s, "_rimSprite", Sprite(type + "Rim" + s), "_lenseSprite", Sprite(type + "Lense" + s),
                    "_localPosition", new Vector3(0f, 0.1f, 0f), "_scaleCoeficient", 1f));
                Add<Animator>(patient, "runtimeAnimatorController", States(type + "Patient", "PatientsWalk", "PatientsIdle", "Fall", "FallUp", "PatientIdleEyeOpen", "GoAway")
                    .On("Idle", "PatientsIdle").On("Go", "GoAway"));
                Add<Patient>(patient, "Eyes", Eyes(head.transform), "HalfUP", half_up.GetComponent<SpriteRenderer>(),
                    "HalfDown", half_down.GetComponent<SpriteRenderer>(), "_glassesRim", rim.GetComponent<SpriteRenderer>(),
                    "_lense", Shown("Lense", rim.transform, 0f, 0f, 1f, 0.4f).GetComponent<SpriteRenderer>(), "_cyberLense", cyber, "_avaliableSkins", skins);
                return New<TypedPatient>("_patientType", type, "_patient", patient);
            });
            Add<OculistCabinetController>(cabinet, "_avaliablePatients", typed, "doorAnim", doors.GetComponent<Animator>(), "doctorAnim", doctor.GetComponent<Animator>(),
                "PeppasEyes", Eyes(Obj("Eyes", doctor.transform, 0f, 1f).transform), "PatientsStartPosition", -7f, "PatientsFinishPosition", -2f,
                "Doors", doors.transform, "Patients", patients.transform, "HandPen", hand_pen, "TablePen", table_pen);
            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            PauseMenu<UIPauseOculistCabinet>(canvas);
        }

        /// <summary>Eyes on an object: pupils and their anchors, right then left.</summary>
        static EYES Eyes(Transform at)
        {
            return Add<EYES>(at.gameObject, "reference", at, "Pupils", Of(Obj("PupilR", at, 0.2f).transform, Obj("PupilL", at, -0.2f).transform,
                Obj("AlignR", at, 0.2f).transform, Obj("AlignL", at, -0.2f).transform));
        }
    }
}
