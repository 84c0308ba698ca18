// Part of the player: the BlurSymbol scene's set-up: the background blurs picked by aspect, the
// view camera with its Blur looking at the symbol renderer, the mesh showing that view, three
// symbol skins (sprite, scale, the voice clip naming it), the panel of symbol buttons, the win
// panel and the pause menu.
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void BlurSymbol()
        {
            FromMenu();
            MainCamera();
            WinLevel();
            Add<BackroundBlurController>(Obj("BackgroundBlur"), "aspectSizeFullHD", 5f, "aspectSize4to3", 6.7f,
                "blurFullHD", Shown("BlurFullHD", null, 0f, 0f, 18f, 10f), "blur4_3", Shown("Blur4_3", null, 0f, 0f, 14f, 10f));
            var view = Add<Camera>(Obj("ViewCamera", null, 20f, 0f, -10f), "orthographicSize", 2f);
            Add<Blur>(view.gameObject, "iterations", 0);
            var symbol = Shown("Symbol", null, 20f, 0f, 2f, 2f);
            symbol.transform.localScale = Vector3.zero;
            var field = Add<BluredFieldOfView>(view.gameObject, "_viewCamera", view, "_symbolSpRenderer", symbol.GetComponent<SpriteRenderer>(),
                "_bluredCoeficient", 6, "_unbluredCoeficient", 0);
            // Symbol names and the voice clips naming them (the code gives no names).
            var names = Of("Sun", "Fish", "Car");
            var skins = Each(names.Length, i =>
            {
                var skin = (BluredSymbolSkin)RuntimeHelpers.GetUninitializedObject(typeof(BluredSymbolSkin));
                Set(skin, "_symbolSprite", Sprite(names[i], 2f, 2f));
                Set(skin, "_scaleCoeficient", 1f + 0.25f * i);
                Set(skin, "_symbolNamePhrase", "hp-" + (5 + i));
                return skin;
            });
            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            Add<UIBlurSymbolController>(canvas.gameObject);
            var panel = UI("SymbolsPanel", canvas);
            var buttons = Each(3, i => Add<BluredSymbolButton>(Button("SymbolButton" + (i + 1), panel).gameObject));
            Add<AvaliableSymbolsPanel>(panel.gameObject, "_panelButtons", buttons, "_hiddenAnchoredPos", new Vector2(0f, -300f), "_shownAnchoredPos", new Vector2(0f, 100f));
            PauseMenu<UIBlurSymbolPause>(canvas);
            Add<BlurSymbolController>(Obj("BlurSymbolController"), "_mesh", Add<MeshRenderer>(Obj("View", null, 0f, 1f)), "_switchDuration", 0.5f,
                "_avaliableSymbolsPanel", panel.GetComponent<AvaliableSymbolsPanel>(), "_fieldOfView", field, "_avaliableSymbols", skins);
        }
    }
}
