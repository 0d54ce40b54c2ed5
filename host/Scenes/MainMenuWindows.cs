// The main menu's other windows: settings and those it opens (mode, credits, terms of use, ad profiling, delete
// data), extras, achievements (AchievementsWindow), and the publisher's button (MPCbutton).
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builders for the menu's windows: each window is made inactive under the windows holder, its
    /// buttons send their handler names to its own panel script, and its fields are filled by name
    /// through Kit.Set, so those names must match the scripts' fields.
    /// </summary>
    public static class MainMenuWindows
    {
        /// <summary>
        /// Credits comes first because Settings needs its panel to wire the credits event.
        /// </summary>
        public static void Build(GameObject menu, MainMenuManager manager, GameObject windows)
        {
            CreditsPanel credits = Credits(windows);
            Settings(windows, credits);
            Mode(windows);
            Terms(windows);
            Extras(windows, manager);
            AchievementsWindow.Build(windows);
            // The publisher's button goes on the menu itself, not among the windows, which start
            // hidden.
            PublisherButton(menu);
        }

        /// <summary>The settings window and the windows it opens (credits, mode, terms of use and its two), for the
        /// other scenes that offer the settings (the map, the level).</summary>
        public static void SettingsWindows(GameObject windows)
        {
            // The credits window is built right here, since Settings needs it for its credits
            // event; extras, achievements and the publisher's button are not built for these
            // scenes.
            Settings(windows, Credits(windows));
            Mode(windows);
            Terms(windows);
        }

        private static void Settings(GameObject windows, CreditsPanel credits)
        {
            // Inactive until opened: the third argument of Kit.Obj is the object's active state.
            GameObject go = Kit.Obj("SettingsPanel", windows, false);
            var panel = go.AddComponent<SettingsPanel>();
            Kit.Label(go, "Title", "settings_txt_header");

            Kit.Label(go, "SoundLabel", "settings_txt_sound");
            // MuteButton hands back the icon's tk2dSpriteButton, not the clickable item, so the
            // panel's soundButton field holds the icon that shows the muted state.
            var soundButton = MuteButton(go, "ButtonSound", panel, "OnButtonSound_Clicked", "icon_sound");
            // The slider reports each move to the panel by SendMessage, under the handler's name.
            var soundSlider = Slider(go, "SliderSound", panel, "OnSliderSound_ValueChanged");
            Kit.Label(go, "MusicLabel", "settings_txt_music");
            var musicButton = MuteButton(go, "ButtonMusic", panel, "OnButtonMusic_Clicked", "icon_music");
            var musicSlider = Slider(go, "SliderMusic", panel, "OnSliderMusic_ValueChanged");
            // Both check boxes report by name to the panel, which keeps them through the fields
            // set below.
            var fullScreen = Toggle(go, "ToggleFullscreen", panel, "OnToggleFullscreen_Toggle", "settings_txt_fullscreen");
            var systemCursor = Toggle(go, "ToggleSystemCursor", panel, "OnToggleSystemCursor_Changed", "settings_txt_system_cursor");

            Kit.Button(go, "ButtonMode", panel, "OnButtonMode_Clicked", "settings_btn_mode");
            Kit.Button(go, "ButtonCredits", panel, "OnButtonCredits_Clicked", "settings_btn_credits");
            Kit.Button(go, "ButtonTerms", panel, "OnButtonTOU_Clicked", "settings_btn_terms");
            Kit.Button(go, "ButtonOk", panel, "OnButtonOk_Clicked", "common_btn_ok");
            Kit.Button(go, "ButtonDecline", panel, "OnButtonDecline_Clicked", "common_btn_cancel");

            Kit.Set(panel, "soundButton", soundButton, "musicButton", musicButton, "soundSlider", soundSlider,
                "musicSlider", musicSlider, "fullScreenToggle", fullScreen, "systemCursorToggle", systemCursor);
            // A persistent listener, as if set in the editor: whenever the panel raises
            // m_ShowCreditsEvent, CreditsPanel.Show opens the window made in Credits.
            panel.m_ShowCreditsEvent.AddPersistentListener(credits, "Show");
        }

        /// <summary>A mute button: its click goes to the handler; the icon on a child shows the state (disabled while
        /// muted), so that the disabled state doesn't block the clicks.</summary>
        private static tk2dSpriteButton MuteButton(GameObject parent, string name, Component target, string method, string icon)
        {
            // The click lies on the button itself, and goes to the target's method.
            GameObject button = Kit.Button(parent, name, target, method).gameObject;
            // The icon gets its own tk2dSpriteButton, so its disabled look can follow the mute
            // state while the button under it keeps taking clicks.
            return Kit.Sprite(button, "Icon", icon).gameObject.AddComponent<tk2dSpriteButton>();
        }

        private static tk2dUIScrollbar Slider(GameObject parent, string name, Component target, string method)
        {
            GameObject go = Kit.Obj(name, parent);
            // sendMessageTarget takes a GameObject, so the message goes to the target's object,
            // and the named method must exist on a script there.
            return Kit.Add<tk2dUIScrollbar>(go, "sendMessageTarget", target.gameObject, "SendMessageOnScrollMethodName", method);
        }

        /// <summary>A check box: a click flips it, and it tells the target; a tick shows while it is on.</summary>
        private static tk2dUIToggleButton Toggle(GameObject parent, string name, Component target, string method, string captionId)
        {
            // No target or method of its own: the item only takes the click, and
            // tk2dUIToggleButton flips the state and sends the message.
            GameObject go = Kit.Button(parent, name, null, null, captionId).gameObject;
            // onStateGO and offStateGO are shown one at a time by the state, so the tick and the
            // empty box each get a sprite.
            return Kit.Add<tk2dUIToggleButton>(go, "sendMessageTarget", target.gameObject, "SendMessageOnToggleMethodName", method,
                "onStateGO", Kit.Sprite(go, "On", "checkbox_on").gameObject, "offStateGO", Kit.Sprite(go, "Off", "checkbox_off").gameObject);
        }

        private static void Mode(GameObject windows)
        {
            GameObject go = Kit.Obj("ModePanel", windows, false);
            var panel = go.AddComponent<ModePanel>();
            Kit.Label(go, "Title", "mode_txt_header");
            // Both modes call the same handler; the panel tells them apart through normalMode and
            // relaxMode, set below.
            var normal = Toggle(go, "ToggleNormal", panel, "OnMode_Toggle", "mode_txt_normal");
            Kit.Label(normal.gameObject, "Description", "mode_txt_normal_description");
            var relax = Toggle(go, "ToggleRelax", panel, "OnMode_Toggle", "mode_txt_relax");
            Kit.Label(relax.gameObject, "Description", "mode_txt_relax_description");
            Kit.Button(go, "ButtonOk", panel, "OnButtonOk_Clicked", "common_btn_ok");
            Kit.Set(panel, "normalMode", normal, "relaxMode", relax);
        }

        /// <summary>
        /// Returned so the settings window can wire its credits event to this panel.
        /// </summary>
        private static CreditsPanel Credits(GameObject windows)
        {
            GameObject go = Kit.Obj("CreditsPanel", windows, false);
            var panel = go.AddComponent<CreditsPanel>();
            Kit.Label(go, "Title", "credits_txt_header");
            Kit.Label(go, "Body", "credits_txt_body");
            Kit.Button(go, "ButtonOk", panel, "OnButtonOk_Clicked", "common_btn_ok");
            return panel;
        }

        /// <summary>TermsOfUsePanel and the two windows it opens, AdProfilingPanel and DeleteDataPanel.</summary>
        private static void Terms(GameObject windows)
        {
            GameObject go = Kit.Obj("TermsOfUsePanel", windows, false);
            var panel = go.AddComponent<TermsOfUsePanel>();
            Kit.Label(go, "Title", "tou_txt_header");
            Kit.Label(go, "Body", "tou_txt_body");
            Kit.Button(go, "ButtonPrivacy", panel, "OnButtonPrivatePolice_Clicked", "tou_btn_privacy");
            Kit.Button(go, "ButtonTerms", panel, "OnButtonTermsOfUse_Clicked", "tou_btn_terms");
            Kit.Button(go, "ButtonDisable", panel, "OnButtonDisable_Clicked", "tou_btn_disable");
            Kit.Button(go, "ButtonDelete", panel, "OnButtonDelete_Clicked", "tou_btn_delete");
            Kit.Button(go, "ButtonOk", panel, "OnButtonOk_Clicked", "common_btn_ok");

            // The two further windows sit beside the terms window under windows, not inside it, so
            // each shows and hides on its own.
            GameObject ad = Kit.Obj("AdProfilingPanel", windows, false);
            var adPanel = ad.AddComponent<AdProfilingPanel>();
            Kit.Label(ad, "Title", "adprofiling_txt_header");
            Kit.Label(ad, "Body", "adprofiling_txt_body");
            Kit.Button(ad, "ButtonOk", adPanel, "OnButtonOk_Clicked", "common_btn_ok");
            Kit.Button(ad, "ButtonCancel", adPanel, "OnButtonCancel_Clicked", "common_btn_cancel");

            GameObject delete = Kit.Obj("DeleteDataPanel", windows, false);
            var deletePanel = delete.AddComponent<DeleteDataPanel>();
            Kit.Label(delete, "Title", "deletedata_txt_header");
            Kit.Label(delete, "Body", "deletedata_txt_body");
            Kit.Button(delete, "ButtonCancel", deletePanel, "OnButtonCancel_Clicked", "common_btn_cancel");
        }

        /// <summary>ExtrasPanel (its script is the class of BoostPresetPanel.cs): its art, music, guide and trophy buttons go
        /// to MainMenuManager, which leaves for the extras scenes.</summary>
        private static void Extras(GameObject windows, MainMenuManager manager)
        {
            GameObject go = Kit.Obj("ExtrasPanel", windows, false);
            var panel = go.AddComponent<BoostPresetPanel>();
            Kit.Label(go, "Title", "extras_txt_header");
            // Art and music carry a tk2dSpriteButton because the panel's fields take that type;
            // guide and trophy fill no field.
            var art = Kit.Button(go, "ButtonArt", manager, "OpenExtrasArtScene", "extras_btn_art").gameObject.AddComponent<tk2dSpriteButton>();
            var music = Kit.Button(go, "ButtonMusic", manager, "OpenExtrasMusicScene", "extras_btn_music").gameObject.AddComponent<tk2dSpriteButton>();
            Kit.Button(go, "ButtonGuide", manager, "OpenExtrasGuideScene", "extras_btn_guide");
            Kit.Button(go, "ButtonTrophy", manager, "OpenExtrasTrophyScene", "extras_btn_trophies");
            // Cancel goes to the panel, not to MainMenuManager.
            var cancel = Kit.Button(go, "ButtonCancel", panel, "OnButtonCancel_Clicked", "common_btn_cancel").gameObject.AddComponent<tk2dSpriteButton>();
            Kit.Set(panel, "cancelButton", cancel, "extrasMusicButton", music, "extrasArtButton", art);
        }

        /// <summary>The publisher's button: a picture it loads itself, shown on a quad, clicked through its tk2dUIItem.</summary>
        private static void PublisherButton(GameObject menu)
        {
            // No target or method: MPCbutton handles the click through this tk2dUIItem.
            GameObject go = Kit.Button(menu, "MPCbutton", null, null).gameObject;
            // Reading material gives this renderer its own material instance, which MPCbutton gets
            // to show its loaded picture.
            var renderer = go.AddComponent<MeshRenderer>();
            // The BoxCollider is the one Kit.Button put on the object; MPCbutton gets it along
            // with the transform.
            Kit.Add<MPCbutton>(go, "buttonMaterial", renderer.material, "buttonTransform", go.transform,
                "buttonCollider", go.GetComponent<BoxCollider>());
        }
    }
}
