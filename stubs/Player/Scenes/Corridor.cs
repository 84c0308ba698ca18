// Part of the player: the Corridor scene's set-up: three lanes (floor stripes Lane1..Lane3 and the
// line_1/line_2 markers between them), four scrolling wall pieces with a door, a door exit and the
// seated mothers each, the doctor "Evdavio" with her body detector, eight typed patients (the
// crutch ones come out of the doors), three static obstacles, the lift, the panel of patients to
// examine with the stethoscope, and the canvas with fader, pause, main menu and skip buttons.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;
using PatientKind = Corridor.ObstaclePatientType;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void Corridor()
        {
            float[] lanes = { 0f, -3.6f, -2.4f, -1.2f };
            FromMenu();
            var camera = MainCamera();
            camera.transform.position = new Vector3(0f, 0f, -20f);
            camera.gameObject.AddComponent<CameraAspectBehaviour>();
            for (int i = 1; i <= 3; i++)
                Shown("Lane" + i, null, 0f, lanes[i], 18f, 1.2f, true);
            for (int i = 1; i <= 2; i++)
                Add<BoxCollider2D>(Obj("line_" + i, null, 0f, (lanes[i] + lanes[i + 1]) / 2f), "size", new Vector2(40f, 0.1f));
            Add<BoxCollider2D>(Obj("DoorCloser", null, -8f, 1f), "isTrigger", true);

            var walls = Each(4, i =>
            {
                var wall = Shown("Wall" + (i + 1), null, -5f + 10f * i, 2f, 10f, 4f);
                Add<Rigidbody2D>(wall, "bodyType", RigidbodyType2D.Kinematic);
                var door = Shown("Door" + (i + 1), wall.transform, 2f, -0.5f, 1.2f, 2f);
                Add<Animator>(door, "runtimeAnimatorController", States("Door", "Closed", "Opened").On("IsOpened=true", "Opened").On("IsOpened=false", "Closed"));
                Add<BoxCollider2D>(Obj("DoorState", door.transform, 0f, -0.8f), "isTrigger", true, "size", new Vector2(1.2f, 0.6f)).gameObject.AddComponent<DoorState>();
                var doorway = Activator.CreateInstance(typeof(CoridorDoor));
                Set(doorway, "_nearestObject", Of(door.GetComponent<SpriteRenderer>()));
                Set(doorway, "_liftPosition", Obj("LiftPoint", wall.transform, 2f, -0.5f).transform);
                var mothers = Each(5, m => Shown(new[] { "Cat_mama", "Fox_mama", "Jiraffe_mama", "Dog_mama", "Racoon_mama" }[m], wall.transform, -3f, -1.2f));
                return Add<ScrollingElement>(wall, "SpawningPoints", Of(Obj("Exit", wall.transform, 2.5f, -1.7f).transform), "patients", mothers,
                    "_doors", Of((CoridorDoor)doorway));
            });

            var evdavio = Shown("Evdavio", null, -4f, lanes[1]);
            evdavio.tag = "Player";
            Add<BoxCollider2D>(evdavio, "isTrigger", true);
            Add<BoxCollider2D>(Obj("Body", evdavio.transform), "isTrigger", true, "size", new Vector2(0.8f, 0.8f)).gameObject.AddComponent<PappasBodyDetector>();
            // Unity's RuntimeAnimatorController has no public constructor and cannot be given
            // states at run time, since its states come from an AnimatorController built in the
            // editor. This stub's controller is instead made from a name, and the chained calls
            // give it its states and its conditional transitions in code.
            var hit = new RuntimeAnimatorController("Evdavio").AddState("Walk").AddState("Idle").AddState("Talk").AddState("Hearing")
                .AddState("Hit", 1f, "Walk", 0, new HitStop()).On("Hearing=true", "Hearing");
            hit.animationClips[4].AddEvent(new AnimationEvent { functionName = "IsNotBuzy", time = 1f });
            var doctor = Add<PeppasControllerCorridor>(evdavio, "SpritesToReorder", Of(evdavio.GetComponent<SpriteRenderer>()),
                "AnimController", Add<Animator>(evdavio, "runtimeAnimatorController", hit), "PositionController", Obj("Position", evdavio.transform).transform,
                "Shadow", Shown("Shadow", evdavio.transform, 0f, -0.5f).GetComponent<SpriteRenderer>());

            var patients = Obj("Patients");
            foreach (PatientKind type in Enum.GetValues(typeof(PatientKind)))
            {
                var patient = Shown(type.ToString(), patients.transform, 20f, 0f);
                patient.tag = "Obstacle";
                Add<BoxCollider2D>(patient, "isTrigger", true);
                Add<Rigidbody2D>(patient, "bodyType", RigidbodyType2D.Kinematic);
                Add<Animator>(patient, "runtimeAnimatorController", States("Patient", "Walk", "Hearing").On("IsHearing=true", "Hearing").On("IsHearing=false", "Walk"));
                Add<Obstacle>(patient, "StartYCoordinates", lanes, "type", type < PatientKind.KresloCat ? ObsType.Crutch : ObsType.Wheelchair,
                    "HearingPositions", Each(4, l => new Vector2(-2.8f, lanes[l])), "SpritesToReorder", Of(patient.GetComponent<SpriteRenderer>()));
                Add<TypedCorridorPatient>(patient, "_patientType", type);
                Add<BoxCollider2D>(Obj("MainBody", patient.transform), "isTrigger", true).gameObject.AddComponent<MainBodyDetector>();
                Add<BoxCollider2D>(Obj("UnderCheck", patient.transform), "isTrigger", true, "size", new Vector2(0.3f, 0.3f)).gameObject.AddComponent<UnderCheck>();
                patient.SetActive(false);
            }
            var obstacles = Obj("StaticObstacles");
            for (int i = 1; i <= 3; i++)
            {
                var obstacle = Shown("Obstacle" + i, obstacles.transform, 20f, 0f);
                obstacle.tag = "StaticObstacle";
                Add<BoxCollider2D>(obstacle, "isTrigger", true);
                Add<Rigidbody2D>(obstacle, "bodyType", RigidbodyType2D.Kinematic);
                Add<StaticObstacle>(obstacle, "StartYCoordinates", lanes);
                obstacle.SetActive(false);
            }

            var lift = Shown("Lift", null, 30f, 1.5f, 2f, 3f);
            var liftDoors = Add<Animator>(lift, "runtimeAnimatorController", States("Lift", "Closed", "Opened").On("IsOpened=true", "Opened").On("IsOpened=false", "Closed"));
            Add<CorridorLift>(lift, "_animator", liftDoors, "_waitingPoint", Obj("WaitingPoint", lift.transform, -1f, lanes[3] - 1.5f).transform,
                "_enterPoint", Obj("EnterPoint", lift.transform, 0f, -0.5f).transform, "_stopScrollingAnchor", Obj("Anchor", lift.transform, 3f).transform);

            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            var ui = Add<UIController2>(canvas.gameObject);
            var pause = Button("PauseButton", canvas);
            pause.gameObject.AddComponent<OBTAVEL.PauseToggleButton>();
            Set(ui, "PauseButton", pause.GetComponent<RectTransform>());
            Set(ui, "ResumeButton", Button("ResumeButton", canvas, ui.BtnRestart).GetComponent<RectTransform>());
            Set(ui, "MainMenuButton", Button("MainMenuButton", canvas, ui.BtnMainMenu).GetComponent<RectTransform>());
            Set(ui, "SkipButton", Button("SkipButton", canvas, ui.BtnSkip).GetComponent<RectTransform>());
            var fader = Add<Image>(UI("Fader", canvas).gameObject, "color", new Color(0f, 0f, 0f, 0f));
            var panel = UI("PatientsPanel", canvas, 0f, 4f);
            var sprites = Each(8, t =>
            {
                var entry = Activator.CreateInstance(typeof(CorridorPatientSprite));
                Set(entry, "_patientType", (PatientKind)t);
                Set(entry, "_patientSprite", Sprite("Patient" + t));
                return (CorridorPatientSprite)entry;
            });
            var examined = Each(3, i => UI("ToExamine" + (i + 1), panel, -1f + i).gameObject.AddComponent<HearedPatientImage>());
            foreach (var image in examined)
                image.gameObject.AddComponent<Image>();
            var stethoscope = Obj("Phonendoscope");
            stethoscope.transform.localScale = Vector3.zero;
            Add<Pholendoscope>(stethoscope, "particleMove", Obj("Move", stethoscope.transform).AddComponent<ParticleSystem>(),
                "particlesBurn", Obj("Burn", stethoscope.transform).AddComponent<ParticleSystem>());
            Add<InputController>(Obj("InputController"));

            Add<Corridor>(Obj("Corridor"), "_lift", lift.GetComponent<CorridorLift>(), "Fader", fader, "Evdavio", doctor, "ScrollingSpeed", 3f,
                "ScrollingElements", walls, "_patientsObstaclesContainer", patients.transform, "_staticObstaclesContainer", obstacles.transform,
                "LineCoordinates", lanes, "CamPositions", Each(4, l => new Vector3(-3f, lanes[l] + 1f, -20f)),
                "_patientsPanel", Add<HearedPatientsPanel>(panel.gameObject, "_hearedPatientsImages", examined, "_availablePatientsSprites", sprites,
                    "_hearedPatientSprite", Sprite("Examined")), "_phonendoscope", stethoscope.GetComponent<Pholendoscope>());
        }
    }
}
