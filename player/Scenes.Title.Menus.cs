using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // The title's menu parts: the system-setting button and panel buttons (close, language), the localised labels
    // and their redraw manager, the links, and the ad service the setting button calls on its way.
    public static partial class Scenes
    {
        static void TitleMenus()
        {
            GameObject canvas = Commands.Find("Canvas");
            GameObject system = Commands.Find("Canvas/CanvasSystem");

            // The ad service lives across scenes; the first title brings it.
            if (AdsManager.Instance == null)
            {
                Kit.Obj<AdsManager>("AdsManager");
                Kit.Obj<AdfurikunMovieRewardUtility>("AdfurikunMovieRewardUtility");
            }

            ButtonSetting open = TitleButton("ButtonSystem", canvas, "Setting");
            open.GetComponent<Button>().onClick.AddListener(() => open.ButtonShowSystemSettingOnTitle(true));
            ButtonSetting close = TitleButton("ButtonClose", system, "Close");
            close.GetComponent<Button>().onClick.AddListener(() => close.ButtonShowSystemSettingOnTitle(false));
            ButtonSetting language = TitleButton("Button_Language", system, "Language");
            language.GetComponent<Button>().onClick.AddListener(language.ButtonChangeLanguage);

            GameObject panel = Kit.Ui<Image>("Panel", canvas).gameObject;
            ButtonSetting report = TitleButton("Button_BugReport", panel, "Bug report");
            report.GetComponent<Button>().onClick.AddListener(() => report.ButtonOpenURLBugReport("https://example.com/report?app="));
            ButtonSetting news = TitleButton("Button_Twitter", panel, "News");
            news.GetComponent<Button>().onClick.AddListener(() => news.ButtonOpenURL("https://example.com/news"));

            // The labels named by the word table redraw when the language changes.
            CanvasUIRedrawManager redraw = Kit.Obj<CanvasUIRedrawManager>("CanvasUIRedrawManager");
            redraw.LocalizeUI = new[]
            {
                TitleLabel(open.transform.Find("Text").gameObject),
                TitleLabel(Commands.Find("Canvas/LoadButton/Text"))
            };
        }

        static ButtonSetting TitleButton(string name, GameObject parent, string label)
        {
            return Kit.Button(name, parent, null, label).gameObject.AddComponent<ButtonSetting>();
        }

        static LocalizeUI TitleLabel(GameObject text)
        {
            return text.AddComponent<LocalizeUI>();
        }
    }
}
