/*
 * Builds the loading screen shown before the town in code. Launch empties seven localisation
 * tables, lays out a canvas with a loading panel, a slider and two fixed-language texts, and
 * passes them to a LaunchLoad object through Kit.Set. LoadGameLaunch makes the avatars before its
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // "LoadGameLaunch" makes the two avatars from the saved making (or the defaults) and hands them to "Launch", the
    // loading screen before the town.
    public static partial class Scenes
    {
        static partial void LoadGameLaunch()
        {
            Avatars();
            Kit.Obj<global::LoadGameLaunch>("LoadGameLaunch");
        }

        static partial void Launch()
        {
            Localize localize = Kit.Obj<Localize>("Localize");
            // Each of the seven named tables is set to an empty Localize.Word array of length 0,
            // so the loading screen carries no localised words and its two labels get fixed texts
            // instead.
            foreach (string table in new[] { "word", "chat", "Name", "Damage", "Die", "shop", "Aisatu" }) Kit.Set(localize, table, new Localize.Word[0]);

            GameObject canvas = Kit.Ui<Canvas>("Canvas", null).gameObject;
            GameObject ui = Kit.Ui<Image>("LoadUI", canvas, false).gameObject;
            Slider slider = Kit.Ui<Slider>("Slider", ui);
            Text now = Kit.Ui<Text>("NowLoadText", ui);
            Text ja = Kit.Ui<Text>("TextJapanese", ui);
            ja.text = "ロード中";
            Text en = Kit.Ui<Text>("TextEnglish", ui);
            en.text = "Now Loading";

            LaunchLoad launch = Kit.Obj<LaunchLoad>("LaunchLoad");
            Kit.Set(launch, "loadUI", ui);
            Kit.Set(launch, "slider", slider);
            Kit.Set(launch, "NowLoadText", now);
            Kit.Set(launch, "VerText", Kit.Ui<Text>("VerText", canvas));
            // Both language labels go in as one array, with Japanese at index 0 and English at
            // index 1.
            Kit.Set(launch, "LocalizeText", new[] { ja.gameObject, en.gameObject });
        }
    }
}
