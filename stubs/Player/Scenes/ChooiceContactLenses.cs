// Part of the player: the ChooiceContactLenses scene's set-up: a patient of each PatientType (the
// stored one is shown) with the frame skins; the frames and the lenses on trays that slide in
// (free ones, and paid ones behind a BuyLocker); the cybernetic eye behind its BuyLocker; the buy
// panel (backdrop "Fader" closes it, "Buy" is its purchase button); the pause menu and the win
// panel. With the player's --old-lens option the scene gets its older set-up instead:
// GlassController's patients and lenses, and UILock's panels and buttons.
using System.Linq;
using OBTAVEL.IAP;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        /// <summary>Set by the player's --old-lens option.</summary>
        public static bool OldLensChoice;

        public static void ChooiceContactLenses()
        {
            FromMenu();
            MainCamera(5f);
            WinLevel();
            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            if (OldLensChoice)
            {
                OldChooiceContactLenses(canvas);
                return;
            }
            Add<UIChooiceContactLens>(canvas.gameObject);
            Set(PauseMenu<UIPauseChooiceContactLense>(canvas), "_panelBlocker", Blocker("PauseBlocker"));
            var panel = UI("BuyPanel", canvas);
            var buyPanel = Add<BuyPanel>(panel.gameObject);
            Add<BuyPanel>(panel.gameObject, "_fader", Button("Fader", panel, Call(buyPanel, "BtnClose")).GetComponent<Image>(), "_panelBg", Add<Image>(panel.gameObject),
                "_glassesRimImage", Add<Image>(UI("RimImage", panel).gameObject), "_glassesLenseImage", Add<Image>(UI("LenseImage", panel).gameObject),
                "_purchseButton", Add<PurchaseButton>(UI("Buy", panel).gameObject), "_nonCanvasBlocker", Blocker("BuyBlocker"),
                "_avaliablePanelSkins", Of(Products.SKU_GLASSES, Products.SKU_CYBER_LENS).Select(p => New<PurchasePanelSkin>("_panelSprite", Sprite(p + "Panel"), "product", p)).ToArray());
            panel.gameObject.SetActive(false);

            var skins = Each(4, i => New<GlassesSkin>("_rimType", (GlassRimType)i, "_rimSprite", Sprite((GlassRimType)i + "Rim", 2f, 0.6f),
                "_lenseSprite", Sprite((GlassRimType)i + "Lense", 2f, 0.6f), "_localPosition", new Vector3(0f, 1.5f), "_scaleCoeficient", 1f));
            var patients = Each(5, i =>
            {
                var patient = Shown(((PatientType)i).ToString(), null, 2f, -1f, 3f, 5f);
                Add<Animator>(patient, "runtimeAnimatorController", States("Patient", "Idle", "RightChoise1", "RightChoise2", "WrongChoise1", "WrongChoise2"));
                var rim = Shown("Rim", patient.transform, 0f, 1.5f);
                var cyber = Shown("CyberLense", patient.transform, 0f, 1.5f);
                cyber.SetActive(false);
                patient.SetActive(false);
                return Add<PatientChooiceLense>(patient, "_patientType", (PatientType)i, "_glassesRim", rim.GetComponent<SpriteRenderer>(),
                    "_lense", Shown("Lense", rim.transform).GetComponent<SpriteRenderer>(), "_cyberLense", cyber, "_avaliableSkins", skins);
            });
            // Free, free, then two paid ones behind their BuyLockers.
            var rims = Obj("Rims");
            var lenses = Obj("Lenses");
            var colors = Of(Color.blue, Color.green, Color.red, Color.yellow);
            var names = Of("Blue", "Green", "Red", "Gold");
            var rimItems = Each(4, i => Item<GlassesRim>(((GlassRimType)i).ToString(), rims.transform, 0f, 3f - 2f * i,
                i < 2 ? Products.Empty : Products.SKU_GLASSES, buyPanel, Color.white, "_rimType", (GlassRimType)i));
            var lenseItems = Each(4, i => Item<GlassesLense>(names[i] + "Lense", lenses.transform, 0f, 3f - 2f * i,
                i < 2 ? Products.Empty : Products.SKU_GLASSES, buyPanel, colors[i]));
            Add<LenseChoiseController>(Obj("LenseChoiseController"), "_avaliablePatients", patients, "_touchBlocker", Blocker("TouchBlocker"),
                "_rimsContainer", rims.transform, "_avaliableRims", rimItems, "_lensesContainer", lenses.transform, "_avaliableLenses", lenseItems,
                "_cyberneticEye", Item<CyberneticEye>("CyberneticEye", null, 6.5f, -3.5f, Products.SKU_CYBER_LENS, buyPanel, Color.white));
        }

        /// <summary>A touchable item with its blocker (starts blocking) and, when paid, a
        /// BuyLocker over it; both beside the item, so their touches don't reach it.</summary>
        static T Item<T>(string name, Transform tray, float x, float y, Products sku, BuyPanel panel, Color color, params object[] fields) where T : GlassesEnvironment
        {
            var go = Shown(name, tray, x, y, 1.5f, 0.8f, true);
            var sprite = Add<SpriteRenderer>(go, "color", color).sprite;
            Add<TouchableObject>(go, "_movingSpeed", 8f, "_reachedOffset", 1f);
            var blocker = Add<EnvironmentBlocker>(Add<BoxCollider2D>(Obj(name + "Blocker", tray, x, y, -1f)).gameObject);
            var locker = sku != Products.Empty ? Add<BuyLocker>(Add<BoxCollider2D>(Obj(name + "Lock", tray, x, y, -2f)).gameObject, "_buyPanel", panel, "_rimSprite", sprite, "_lenseSprite", sprite) : null;
            return Add<T>(go, fields.Concat(Of<object>("_environmentSKU", sku, "_blocker", blocker, "_buyLocker", locker)).ToArray());
        }

        /// <summary>An inactive screen-wide collider in front of everything, for blocking touches.</summary>
        static GameObject Blocker(string name)
        {
            var go = Add<BoxCollider2D>(Obj(name, null, 0f, 0f, -5f), "size", new Vector2(20f, 12f)).gameObject;
            go.SetActive(false);
            return go;
        }

        /// <summary>The older lens choice: a patient per type named "&lt;PatientType&gt;Lense"
        /// tagged Patient, the lenses on GlassController's panel (the last one LenseCyber), and
        /// UILock's lock and unlock panels with their buttons.</summary>
        static void OldChooiceContactLenses(RectTransform canvas)
        {
            Add<AnchorManager>(Obj("AnchorManager"));
            // A lens tapped on difficulty 1 (also a scene started alone) is tried where it rests on the panel, so the patient's collider reaches over the screen; on 2 it is the patient's size.
            var size = UIController.instance == null || DifficultyController.instance.difficulty == 1 ? new Vector2(20f, 12f) : new Vector2(3f, 5f);
            var patients = Each(5, i =>
            {
                var patient = Add<BoxCollider2D>(Shown((PatientType)i + "Lense", null, 0f, 0f, 3f, 5f), "size", size).gameObject;
                patient.tag = "Patient";
                patient.SetActive(false);
                return patient;
            });
            var panel = Obj("PanelGlass");
            var glass = Of("LenseBlue", "LenseGreen", "LenseRed", "LenseCyber").Select((name, i) =>
            {
                var lense = Shown(name, panel.transform, 0f, 3f - 2f * i, 1f, 1f, true);
                lense.tag = "Lense";
                Add<Lense>(lense, "point", Obj(name + "Point", panel.transform, 0f, 3f - 2f * i).transform);
                return lense;
            }).ToArray();
            Add<GlassController>(Obj("GlassController"), "panelGlass", panel, "patients", patients, "glass", glass);
            var ui = Add<UILock>(canvas.gameObject, "stars", Add<Text>(UI("Stars", canvas).gameObject));
            foreach (var field in Of("panelStar", "panelLense", "panelUnlock", "panelUnlockExclusive"))
                Set(ui, field, UI(field, canvas));
            Button("LockLense", canvas, () => ui.BtnLock("Lense"));
            Button("LockLenseExclusive", canvas, () => ui.BtnLock("LenseExclusive"));
            Button("Back", canvas, ui.BtnBack);
            Button("BuyLense", canvas, () => ui.BtnBuyLense(1));
            Button("BuyLenseExclusive", canvas, () => ui.BtnBuyLenseExclusive(1));
        }
    }
}
