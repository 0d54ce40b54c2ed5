// The comics scenes (being written with the comics): until then "Comics_new01", where the first Play of a new
// profile leads, holds a ComicsController with no comics panels, so that its Next button finishes the comics at
// once and ComicsController.ChangeScene leads on to the map through the Loader, as the comics' end will.
using UnityEngine;
using UnityEngine.Events;

namespace Host
{
    public static class ComicsScenes
    {
        public static void Build()
        {
            Kit.Obj("Camera").AddComponent<tk2dCamera>();
            GameObject go = Kit.Obj("Comics");
            var controller = go.AddComponent<ComicsController>();
            Kit.Get<UnityEvent>(controller, "m_OnComicsFinished").AddPersistentListener(controller, "ChangeScene");
            Kit.Button(go, "ButtonNext", controller, "ChangeComics", "comics_btn_next");
        }
    }
}
