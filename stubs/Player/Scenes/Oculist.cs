// Part of the player: the Oculist scene's set-up (the older eye check): the oculist with her
// pointer state, the monocle ("Dandruff") behind the blur and border effects, the lens panel
// ("Lens" shows the chart-select panel), the chart-select panel ("TableA", "TableB") and the charts.
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void Oculist()
        {
            MainCamera();
            var oculist = Shown("Oculist", null, -5f, -1f, 3f, 4f);
            Add<OculistController>(oculist);
            Add<Animator>(oculist, "runtimeAnimatorController", States("Oculist", "Idle", "Pointer1").On("isPointer1=true", "Pointer1"));
            var effects = Add<CamEffects>(Obj("CamEffects"), "blur", Obj("Blur"), "border", Shown("Border", null, 0f, 0f, 18f, 10f).GetComponent<SpriteRenderer>());
            var dandruff = Add<Dandruff>(Shown("Dandruff", null, 0f, -3f, 2f, 2f));
            var container = Obj("Tables", null, 2f, 0f);
            container.SetActive(false);
            var tables = Each(2, i => Shown("Table" + (char)('A' + i), container.transform, 0f, 0f, 4f, 6f));
            foreach (var table in tables)
                table.SetActive(false);
            var check = Add<ControllerEyesightCheck>(Obj("ControllerEyesightCheck"), "oculistAnim", oculist.GetComponent<Animator>(), "tableContainer", container,
                "tableList", tables, "dandruf", dandruff, "camEffects", effects);

            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            var ui = Add<UIManager>(canvas.gameObject, "background", UI("Background", canvas).gameObject.AddComponent<Image>(), "dandruf", dandruff, "controller", check);
            var lenses = UI("DandrufPanel", canvas);
            Button("Lens", lenses, ui.TablePanelShow);
            var panel = UI("TablePanel", canvas, 700f, 450f);
            foreach (var table in tables)
                Button(table.name, panel, () => ui.GetTableName(table.name), () => check.SetTable(table.name));
            Set(ui, "panelDandruf", lenses);
            Set(ui, "panelTable", panel);
            Set(ui, "btnPause", UI("PauseButton", canvas, -50f, -50f));
            Set(ui, "stars", UI("Stars", canvas, -100f, -40f));
        }
    }
}
