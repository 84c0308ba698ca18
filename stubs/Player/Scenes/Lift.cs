// Part of the player: the Lift scene's set-up: the lift room (floor indicator with its four stops,
// door indicator, a patient of each type riding along), the corridor at the top floor (hidden until
// the ride ends: the lift doors, the cabinet door, a patient of each type waiting), the doctor
// "Evdavio" walking out along her path, the fader, and a pause panel (pause, resume, to the menu).
using System;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void Lift()
        {
            FromMenu();
            MainCamera();
            var room = Obj("LiftRoom");
            var indicator = Shown("StageIndicator", room.transform, 0f, 4f, 0.3f, 0.3f);
            var stops = Each(4, i => Obj("Stage" + (i + 1), room.transform, -1f + 0.6f * i, 4f).transform);
            var corridor = Obj("TopCorridor");
            var liftDoors = Add<Animator>(Shown("LiftDoors", corridor.transform, 0f, 0f, 2f, 3f), "runtimeAnimatorController",
                States("LiftDoors", "Closed", "Opened").On("IsOpened=true", "Opened").On("IsOpened=false", "Closed"));
            var door = Add<Animator>(Shown("CabinetDoor", corridor.transform, 6f, 0f, 1.5f, 3f), "runtimeAnimatorController",
                States("CabinetDoor", "Opened", "Closed").On("IsOpened=false", "Closed"));
            corridor.SetActive(false);
            Func<Transform, string, float, TypedPatient[]> patients = (parent, prefix, x) => Each(5, t =>
            {
                var patient = Activator.CreateInstance(typeof(TypedPatient));
                Set(patient, "_patientType", (PatientType)t);
                Set(patient, "_patient", Shown(prefix + (PatientType)t, parent, x, -1f, 1.5f, 2f));
                return (TypedPatient)patient;
            });

            var evdavio = Shown("Evdavio", null, 0f, -1f, 1.5f, 2.5f);
            var walk = new RuntimeAnimatorController("Evdavio").AddState("Idle").AddState("Walk", 0.8f, "Walk");
            walk.animationClips[1].AddEvent(new AnimationEvent { functionName = "Step", time = 0.4f });
            Add<PeppasControllerCorridor>(evdavio, "SpritesToReorder", Of(evdavio.GetComponent<SpriteRenderer>()),
                "AnimController", Add<Animator>(evdavio, "runtimeAnimatorController", walk));
            Add<PeppasLiftController>(evdavio);
            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            Add<OBTAVEL.PauseButton>(Button("PauseButton", canvas).gameObject, "pause", true);
            var pause_panel = Add<UniversalUIPausePanel>(UI("PausePanel", canvas).gameObject);
            Button("Resume", pause_panel.transform).gameObject.AddComponent<OBTAVEL.PauseButton>();
            Button("ToMainMenu", pause_panel.transform, pause_panel.GoToMainMenu);

            Add<Lift>(Obj("Lift"), "StageIndicator", indicator.transform, "DoorIndicator", Shown("DoorIndicator", room.transform, 1.5f, 4f, 0.3f, 0.3f).transform,
                "LiftAnimator", liftDoors, "DoorAnimator", door, "corridor", corridor, "liftRoom", room,
                "FadeImage", Add<Image>(UI("Fader", canvas).gameObject, "color", new Color(0f, 0f, 0f, 0f)),
                "Evdavio", evdavio.transform, "PepasPath", Of(new Vector3(0f, -2f), new Vector3(2f, -2.5f), new Vector3(5f, -2.5f), new Vector3(6f, -1f)),
                "Shadow", Shown("Shadow", evdavio.transform, 0f, -1.2f).GetComponent<SpriteRenderer>(),
                "_avaliableLiftPatients", patients(room.transform, "Riding", 1.5f), "_avaliableCorridorPatients", patients(corridor.transform, "Waiting", 3f),
                "_stageIndicatorsPoints", stops);
        }
    }
}
