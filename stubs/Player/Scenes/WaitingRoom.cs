// Part of the player: the WaitingRoom scene's set-up: the cabinet door, the nurse, the clock and
// four seated patients (Cat, Dog, Fox, Racoon), each with a time cloud, and the pause menu.
using UnityEngine;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void WaitingRoom()
        {
            FromMenu();
            MainCamera();
            var door = Shown("CabinetDoor", null, 7f, 0f, 2f, 4f);
            Add<Animator>(door, "runtimeAnimatorController", States("CabinetDoor", "Closed", "WaitingRoomDoors"));
            var nurse = Shown("Nurse", null, 7f, -0.5f, 1.5f, 3f);
            Add<Animator>(nurse, "runtimeAnimatorController", States("Nurse", "Idle", "Walk"));
            var clock = Obj("Clock", null, 0f, 3.5f);
            Add<MeshRenderer>(clock);
            Add<TextMesh>(clock);
            var patients = Each(4, i =>
            {
                var type = Of(PatientType.Cat, PatientType.Dog, PatientType.Fox, PatientType.Racoon)[i];
                var patient = Shown(type.ToString(), null, -6f + 3f * i, -1f, 1.5f, 2f, true);
                patient.GetComponent<BoxCollider2D>().enabled = false;
                var cloud = Shown("Cloud", patient.transform, 0f, 2f, 1.5f, 1f);
                Add<Animator>(cloud, "runtimeAnimatorController", States("Cloud", "Hidden", "Shown").On("show_cloud", "Shown").On("hide_cloud", "Hidden"));
                var time = Obj("Time", cloud.transform);
                Add<MeshRenderer>(time);
                return Add<WaitingRoomPatient>(patient, "_patientType", type, "_patientAnimator",
                    Add<Animator>(patient, "runtimeAnimatorController", States(type + "Seated", "Sit", "Walk")),
                    "_cloudAnimator", cloud.GetComponent<Animator>(), "_cloudSprite", cloud.GetComponent<SpriteRenderer>(),
                    "_cloudOutline", Shown("CloudOutline", cloud.transform, 0f, 0f, 1.6f, 1.1f).GetComponent<SpriteRenderer>(), "_appointmentTime", Add<TextMesh>(time));
            });
            Add<WaitingRoomController>(Obj("WaitingRoom"), "_helperPeriod", 5f, "_patientsMovingSpeed", 2f,
                "_doorPoint", Obj("DoorPoint", null, 6f, -1f).transform, "_cabinetPoint", Obj("CabinetPoint", null, 8f, -1f).transform,
                "_nurseWaitingPoint", Obj("NurseWaitingPoint", null, 4f, -0.5f).transform, "_patientsInRoom", patients,
                "times", Of("9:00", "9:30", "10:00", "10:30", "11:00"), "clockTime", clock, "door", door, "nurse", nurse);
            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            PauseMenu<UIPauseWaitingRoom>(canvas);
        }
    }
}
