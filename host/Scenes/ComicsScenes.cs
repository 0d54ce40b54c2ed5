// The comics scenes the game's code loads. "Comics_new01", the opening after a new profile's first Play, is the
// older kind: ComicsManager scrolls its row of panels and fades out at the end. The others (after levels 12, 24,
// 37, 49, 50 and 60) are ComicsController's pages, each opened and closed in turn, its end leading on.
using TimeManagerEngine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class ComicsScenes
    {
        public const int OpeningPanels = 3, Pages = 2;

        public static void BuildOpening()
        {
            Kit.Obj("Camera").AddComponent<tk2dCamera>();
            GameObject go = Kit.Obj("Comics");
            GameObject holder = Kit.Obj("Panels", go);
            var panels = new GameObject[OpeningPanels];
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i] = Kit.Sprite(holder, "Panel" + (i + 1), "comics_01_" + (i + 1)).gameObject;
                panels[i].transform.localPosition = new Vector3(1024f * i, 0f, 0f);
                Kit.Label(panels[i], "Text", "comics_txt_01_" + (i + 1));
            }
            GameObject bottom = Kit.Obj("BottomPanel", go);
            var manager = Kit.Add<ComicsManager>(go, "windowManager", Kit.Obj("Windows").AddComponent<wqWindowManager>(),
                "bottomPanelAnim", Kit.Anim(bottom, "bottom_panel_show", "bottom_panel_hide"),
                "shadowScene", Kit.Sprite(null, "ShadowScene", "shadow", false), "panelsHolder", holder, "panels", panels,
                "lastTextMesh", panels[panels.Length - 1].GetComponentInChildren<tk2dTextMesh>());
            Kit.Button(bottom, "ButtonNext", manager, "OnButton_Next", "comics_btn_next");
        }

        /// <summary>A comics of ComicsController's kind: its pages, the first one open.</summary>
        public static void Build(string number)
        {
            GameObject canvas = Kit.Obj("Canvas");
            var controller = canvas.AddComponent<ComicsController>();
            var pages = new Animator[Pages];
            for (int i = 0; i < pages.Length; i++)
            {
                GameObject page = Kit.Obj("Page" + (i + 1), canvas, i == 0);
                pages[i] = page.AddComponent<Animator>();
                pages[i].SetBool("IsOpened", i == 0);
                Kit.Add<LocalizationItem>(Kit.Add<Text>(Kit.Obj("Text", page)).gameObject, "stringId", "comics_txt_" + number + "_" + (i + 1));
                GameObject next = Kit.Obj("ButtonNext", page);
                UnityEvent onClick = next.AddComponent<Button>().onClick;
                onClick.AddPersistentListener(controller, "OnButtonClick");
                onClick.AddPersistentListener(controller, "ChangeComics");
                Kit.Add<LocalizationItem>(Kit.Add<Text>(Kit.Obj("Caption", next)).gameObject, "stringId", "comics_btn_next");
            }
            Kit.Set(controller, "m_ComicsObjects", pages);
            Kit.Get<UnityEvent>(controller, "m_OnComicsFinished").AddPersistentListener(controller, "ChangeScene");
        }
    }
}
