// The scene "MainMenu": the menu's buttons, the welcome label and logo, and the window manager with the profile
// windows, the dialogs and the other windows (MainMenuWindows).
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    public static class MainMenuScene
    {
        /// <summary>
        /// The parts are made first and wired to MainMenuManager afterwards in one Kit.Set call, so
        /// every object it references exists by then; the windows follow, all under the same
        /// Windows object.
        /// </summary>
        public static void Build()
        {
            Kit.Obj("Camera").AddComponent<tk2dCamera>();
            Kit.Sprite(null, "Background", "bg_main_menu");
            GameObject menu = Kit.Obj("Menu");
            // Added with no settings; its references are filled in once the buttons, labels and
            // shadow exist.
            var manager = Kit.Add<MainMenuManager>(menu);
            GameObject windows = Kit.Obj("Windows");
            var wndManager = windows.AddComponent<wqWindowManager>();
            // The single-window manager shares the Windows object with the wqWindowManager and is
            // given it as wndManager.
            Kit.Add<wqSingleWindowManager>(windows, "wndManager", wndManager);

            GameObject bottom = Kit.Obj("BottomPanel", menu);
            // The panel's animation carries a show clip and a hide clip, and is passed on to the
            // manager as bottomAnim.
            Animation bottomAnim = Kit.Anim(bottom, "bottom_panel_show", "bottom_panel_hide");
            Kit.Button(bottom, "ButtonPlay", manager, "MoveToMap", "title_btn_play");
            GameObject profiles = Kit.Button(bottom, "ButtonPlayers", manager, "OpenPlayerPanel", "title_btn_players").gameObject;
            Kit.Button(bottom, "ButtonSettings", manager, "OpenSettingsPanel", "title_btn_settings");
            Kit.Button(bottom, "ButtonExtras", manager, "OpenExtrasPanel", "title_btn_extras");
            Kit.Button(bottom, "ButtonAchievements", manager, "OpenAchievementsPanel", "title_btn_achievements");
            GameObject exit = Kit.Button(bottom, "ButtonQuit", manager, "OnButtonQuit_Click", "title_btn_exit").gameObject;
            GameObject trophies = Kit.Obj("Trophies", bottom);
            // The trophy button sits in its own Trophies group; the manager gets the group as
            // trophyButton and the button itself as _trophyButton.
            GameObject trophy = Kit.Button(trophies, "ButtonTrophies", manager, "OpenExtrasTrophyScene", "title_btn_trophies", false).gameObject;

            tk2dTextMesh welcome = Kit.Label(menu, "WelcomeLabel");
            Kit.Add<WelcomeLabel>(welcome.gameObject, "label", welcome);
            GameObject logo = Kit.Obj("Logo", menu);
            Kit.Add<LogoLoader>(logo, "logoRender", logo.AddComponent<MeshRenderer>());
            tk2dTextMesh copyright = Kit.Label(menu, "Copyright");
            Kit.Add<CopyrightText>(copyright.gameObject, "copyrightText", copyright);
            tk2dSprite shadow = Kit.Sprite(null, "ShadowScene", "shadow", false);

            // Only the Players, Quit and Trophies buttons are referenced by the manager; Play,
            // Settings, Extras and Achievements are given only a method name on manager when they
            // are made.
            Kit.Set(manager, "windowManager", wndManager, "bottomPanelAnim", bottomAnim, "shadowScene", shadow,
                "exitButton", exit, "trophyButton", trophies, "_trophyButton", trophy,
                "welcomeLabel", welcome.gameObject, "profilesButton", profiles);

            PlayersPanel(windows);
            NewPlayerPanel(windows);
            Dialogs(windows);
            // Runs after the profile panels and dialogs are already under Windows.
            MainMenuWindows.Build(menu, manager, windows);
        }

        private static void PlayersPanel(GameObject windows)
        {
            GameObject go = Kit.Obj("PlayersPanel", windows, false);
            var panel = go.AddComponent<PlayersPanel>();
            Kit.Label(go, "Title", "profiles_txt_header");
            // There are six fixed player slots. Each label gets a BoxCollider and a tk2dUIItem
            // that sends OnPlayerElement_Clicked to the panel's object. Its label and its Selected
            // border are added in the same pass, so index i in playersElements and elementsBorders
            // refers to the same slot.
            for (int i = 0; i < 6; i++)
            {
                tk2dTextMesh label = Kit.Label(go, "Player" + (i + 1));
                label.gameObject.AddComponent<BoxCollider>();
                Kit.Add<tk2dUIItem>(label.gameObject, "sendMessageTarget", go, "SendMessageOnClickMethodName", "OnPlayerElement_Clicked");
                panel.playersElements.Add(label);
                panel.elementsBorders.Add(Kit.Sprite(label.gameObject, "Selected", "profile_border").gameObject);
            }
            // The Create and Delete buttons also carry a tk2dSpriteButton, which the panel
            // receives as buttonNew and buttonDelete; the Ok button gets none.
            var buttonNew = Kit.Button(go, "ButtonCreate", panel, "OnButtonCreate_Clicked", "profiles_btn_new").gameObject.AddComponent<tk2dSpriteButton>();
            var buttonDelete = Kit.Button(go, "ButtonDelete", panel, "OnButtonDelete_Clicked", "profiles_btn_delete").gameObject.AddComponent<tk2dSpriteButton>();
            Kit.Button(go, "ButtonOk", panel, "OnButtonOk_Clicked", "common_btn_ok");
            Kit.Set(panel, "buttonNew", buttonNew, "buttonDelete", buttonDelete);
        }

        private static void NewPlayerPanel(GameObject windows)
        {
            GameObject go = Kit.Obj("NewPlayerPanel", windows, false);
            Kit.Label(go, "Title", "profiles_txt_header_new_player");
            GameObject inputGo = Kit.Obj("NameInput", go);
            // The input's text label is a child named Text of the input object; the NewPlayerPanel
            // is added after it and receives it as nameInput.
            var input = Kit.Add<tk2dUITextInput>(inputGo, "inputLabel", Kit.Label(inputGo, "Text"));
            var panel = go.AddComponent<NewPlayerPanel>();
            Kit.Button(go, "ButtonOk", panel, "OnButtonOk_Clicked", "common_btn_ok");
            var cancel = Kit.Button(go, "ButtonCancel", panel, "OnButtonCancel_Clicked", "common_btn_cancel").gameObject.AddComponent<tk2dSpriteButton>();
            Kit.Set(panel, "cancelButton", cancel, "nameInput", input);
        }

        /// <summary>ConfirmPanel and MessagePanel, which other windows of the menu open.</summary>
        public static void Dialogs(GameObject windows)
        {
            // Both dialogs are built the same way, with a Title and a Body label handed to the
            // panel; ConfirmPanel gets Yes and No buttons, MessagePanel only Ok.
            GameObject confirm = Kit.Obj("ConfirmPanel", windows, false);
            var confirmPanel = Kit.Add<ConfirmPanel>(confirm, "textTitle", Kit.Label(confirm, "Title"), "textBody", Kit.Label(confirm, "Body"));
            Kit.Button(confirm, "ButtonYes", confirmPanel, "OnButtonClick_Yes", "common_btn_yes");
            Kit.Button(confirm, "ButtonNo", confirmPanel, "OnButtonClick_No", "common_btn_no");

            GameObject message = Kit.Obj("MessagePanel", windows, false);
            var messagePanel = Kit.Add<MessagePanel>(message, "textTitle", Kit.Label(message, "Title"), "textBody", Kit.Label(message, "Body"));
            Kit.Button(message, "ButtonOk", messagePanel, "OnButtonClick_Ok", "common_btn_ok");
        }
    }
}
