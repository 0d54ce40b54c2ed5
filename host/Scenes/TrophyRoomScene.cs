// The scene "ExtrasTrophy", the trophy room: a picture for each trophy (shown when the profile has it), the
// tooltip, the fading screen and the back button.
using TimeManagerEngine;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class TrophyRoomScene
    {
        /// <summary>
        /// Builds the room in code and hands field names to Kit as strings, so renaming a field in
        /// TrophyManager, TrophyInfo or TrophyTooltip means renaming it here too.
        /// </summary>
        public static void Build()
        {
            GameObject canvas = Kit.Obj("Canvas");
            Kit.Add<Text>(Kit.Obj("Title", canvas), "text", "");
            // The Title's Text starts empty; its string id goes to a LocalizationItem on the same
            // object.
            Kit.Add<LocalizationItem>(canvas.transform.Find("Title").gameObject, "stringId", "trophies_txt_header");
            var manager = Kit.Add<TrophyManager>(Kit.Obj("TrophyManager"), "_mapString", "trophies_btn_back_map",
                "_menuString", "trophies_btn_back_menu");

            GameObject shelf = Kit.Obj("Trophies", canvas);
            int i = 0;
            foreach (Trophy trophy in Trophies.All)
            {
                // The first number steps by 80 from -400 as i counts up: the first trophy gets
                // -400 and the fourth -160, in the order of Trophies.All.
                GameObject go = Kit.Obj(trophy.name, shelf, true, -400f + 80f * i++, 0f);
                go.AddComponent<Image>();
                Kit.Add<TrophyInfo>(go, "_trophyInfo", trophy);
                // The same TrophyInfo also goes into the manager's _trophies list, so the manager
                // reaches every trophy picture.
                Kit.Get<System.Collections.Generic.List<TrophyInfo>>(manager, "_trophies").Add(go.GetComponent<TrophyInfo>());
            }

            GameObject tooltip = Kit.Obj("Tooltip", canvas, false);
            var tip = Kit.Add<TrophyTooltip>(tooltip, "_header", Kit.Add<Text>(Kit.Obj("Header", tooltip)),
                "_description", Kit.Add<Text>(Kit.Obj("Description", tooltip)));

            GameObject back = Kit.Obj("ButtonBack", canvas);
            back.AddComponent<Button>().onClick.AddPersistentListener(manager, "BackOnPreviousScene");
            var caption = Kit.Add<Text>(Kit.Obj("Caption", back));
            GameObject fading = Kit.Obj("Fading", canvas);
            var animator = fading.AddComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController
            {
                clips = { Kit.Clip("FadeOut", 1f), Kit.Clip("FadeIn", 1f) }
            };
            // The manager's remaining fields are set last, once the animator, tooltip and caption
            // exist; _backButton gets the caption's LocalizationItem, not the Button.
            Kit.Set(manager, "_fading", animator, "_trophyTooltip", tip,
                "_backButton", Kit.Add<LocalizationItem>(caption.gameObject));
        }
    }
}
