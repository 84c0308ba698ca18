// Part of the player: the Daltonism scene's set-up: three colour plates (each a sprite with its
// slide-in and slide-out states) holding figures of different types, each figure a clear overlay
// sprite with its task phrase and a collider off until the narrator names a figure; the win panel
// and the pause menu.
using UnityEngine;
using static Player.Kit;

namespace Player
{
    public static partial class SceneSetups
    {
        public static void Daltonism()
        {
            FromMenu();
            MainCamera();
            WinLevel();
            // The figures' types; the voice clip hp-(30 + type) names each (the code gives no names).
            var plates = Of(Of(DaltonismFigureeType.One, DaltonismFigureeType.Two, DaltonismFigureeType.Three),
                Of(DaltonismFigureeType.Five, DaltonismFigureeType.Nine),
                Of(DaltonismFigureeType.Circle, DaltonismFigureeType.Triangle, DaltonismFigureeType.Cube));
                        var tabs = Each(plates.Length, p =>
            {
                var plate = Shown("Plate" + (p + 1), null, 0f, 0f, 8f, 8f);
                Add<Animator>(plate, "runtimeAnimatorController", States("DaltonismTable", "DaltonismTable", "DaltonismTableHide"));
                var figures = Each(plates[p].Length, f =>
                {
                    var figure = Shown(plates[p][f].ToString(), plate.transform, 2.5f * f - 2.5f, 0f, 2f, 2f, true);
                    figure.GetComponent<SpriteRenderer>().color = Color.clear;
                    figure.GetComponent<Collider2D>().enabled = false;
                    return Add<DaltonismFigure>(figure, "_figureTaskSpeech", "hp-" + (30 + (int)plates[p][f]), "_figureType", plates[p][f]);
                });
                return Add<DaltonismTable>(plate, "_tabFigures", figures);
            });
            Add<DaltonismController>(Obj("DaltonismController"), "_availableTabs", tabs);
            var canvas = UI("Canvas");
            canvas.gameObject.AddComponent<Canvas>();
            PauseMenu<UIPauseDaltonism>(canvas);
        }
    }
}
