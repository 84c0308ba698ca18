// Part of the player: the DripEyes scene's set-up: the eye with its smears tagged "Mocu", the
// reagent panel (ReagentRed/Blue/Green tagged as their bacteria, with their trays: the preset
// red one's shown), the nine bacteria, the blot tagged "Blot" and the aerosol panel (Aerosol0..2
// with their circle bars), the cotton-bud panel (Stick1, Stick2), ControllerDripEye, the managers
// and the pause menu.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void DripEyes()
        {
            FromMenu();
            Add<CameraAspect>(MainCamera().gameObject, "aspectSizeFullHD", 4.2f, "aspectSize4to3", 5.6f);
            Add<AnchorManager>(Obj("AnchorManager"));
            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            var eye = Shown("Eye", null, 2f, 0f, 6f, 4f);
            var eye_anim = Add<Animator>(eye, "runtimeAnimatorController", States("Eye", "EyeIll", "EyeWell"));
            var mocus = Each(3, i => Touchable("Mocu" + (i + 1), eye.transform, 2f * i - 2f, -3.5f, 1.6f, 1.6f, "Mocu"));
            foreach (var mocu in mocus)
                mocu.SetActive(false);

            var drip = Add<ControllerDripEye>(Obj("ControllerDripEye"));
            var colours = Of("Red", "Blue", "Green");
            var panel_reagent = Obj("PanelReagent");
            var reagents = Each(3, i => Tool<Reagent>("Reagent" + colours[i], panel_reagent.transform, -5.5f, 2.4f - 2.4f * i, 0.5f, 1.2f, 1f, 0f, 0.8f));
            var trays = Each(3, i => Shown("TrayReagent" + colours[i], panel_reagent.transform, -5.5f, 1.6f - 2.4f * i, 1.2f, 0.4f));
            trays[1].SetActive(false);
            trays[2].SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                reagents[i].tag = "Bacterium" + colours[i];
                Add<Reagent>(reagents[i].gameObject, "name", (Reagent.NameReagent)System.Enum.Parse(typeof(Reagent.NameReagent), colours[i]), "dripEye", drip, "tray", trays[i]);
            }
            Add<ReagentsManager>(Obj("ReagentsManager"), "reagents", Each(3, i => reagents[i].gameObject), "trays", trays,
                "particlePoint", Obj("Drops").AddComponent<ParticleSystem>(), "activeReagentTag", "BacteriumRed");
            var block = Obj("Bacteriums");
            var bacteriums = Each(9, i => Shown("Bacterium" + colours[i % 3] + (i / 3 + 1), block.transform, 0.5f + 1.5f * (i % 3), 2f - 2f * (i / 3), 0.8f, 0.8f));
            foreach (var bacterium in bacteriums)
            {
                bacterium.tag = bacterium.name.Substring(0, bacterium.name.Length - 1);
                bacterium.AddComponent<Rigidbody2D>();
                bacterium.AddComponent<CircleCollider2D>().radius = 0.4f;
                Add<Animator>(bacterium, "runtimeAnimatorController", States("Bacterium", "Idle"));
                Add<Bacterium>(bacterium, "speed", 0.0001f);
            }
            Add<BacteriumsManager>(Obj("BacteriumsManager"));

            var blot = Touchable("Blot", null, 2f, 0.5f, 3f, 3f, "Blot");
            // Unity's RuntimeAnimatorController has no public constructor and gains no states at
            // run time. The stub's controller is built here from a name, and its states are added
            // in code.
            var blot_anim = Add<Animator>(blot, "runtimeAnimatorController", new RuntimeAnimatorController("Blot").AddState("Idle").AddState("BlotBurn", 1.5f));
            Add<Blot>(blot, "point", Obj("BlotPoint", blot.transform, 1f, -1f).transform, "anim", blot_anim);
            var panel_aerosol = Obj("PanelAerosol");
            var aerosols = Each(3, i => Tool<Aerosol>("Aerosol" + i, panel_aerosol.transform, -5.5f, 2.4f - 2.4f * i, 0.6f, 1.2f, 1f, -0.48f, 0.72f));
            for (int i = 0; i < 3; i++)
            {
                var bar = UI("CircleBar" + i, canvas).gameObject.AddComponent<Image>();
                bar.fillAmount = 0f;
                Add<Animator>(aerosols[i].gameObject, "runtimeAnimatorController", States("Aerosol", "Idle"));
                Add<Aerosol>(aerosols[i].gameObject, "aerosolNumber", i, "circleBar", bar, "aerosolParticle", Obj("Spray", aerosols[i].transform).AddComponent<ParticleSystem>());
            }

            var panel_cotton = Obj("PanelCottonBuds", null, -4f);
            foreach (var stick in Each(2, i => Tool<Stick>("Stick" + (i + 1), panel_cotton.transform, -6f, 1f - 2f * i, 0.3f, 1.2f, 1f, 0f, 0.7f)))
                Add<Animator>(stick.gameObject, "runtimeAnimatorController", States("Stick", "None", "Stick"));

            Add<ControllerDripEye>(drip.gameObject, "mocusActive", new List<GameObject>(), "animBlot", blot_anim, "blot", blot, "panelReagent", panel_reagent,
                "panelAerosol", panel_aerosol, "bacteriumsBlock", block, "eyeAnim", eye_anim, "reagents", Each(3, i => reagents[i].gameObject),
                "bacteriums", bacteriums, "mocus", mocus, "_aerosols", aerosols);
            var pause = PauseMenu<UIDripEyesPause>(canvas);
            Set(pause, "panelAerosol", panel_aerosol);
            Set(pause, "panelReagent", panel_reagent);
            Set(pause, "panelCottonBuds", panel_cotton);
        }
    }
}
