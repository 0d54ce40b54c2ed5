/*
 * Raises the sorting order of the title, background, every icon sprite and every value text by 3,
 * with _sorted making sure SetOrderInLayer applies the raise only once per instance.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class NoResourcesPanel : MonoBehaviour
    {
        public GameIconView[] icon;
        public tk2dTextMesh[] textValue;

        [SerializeField]
        private tk2dTextMesh _textTitle;
        [SerializeField]
        private tk2dSprite _background;

        private bool _sorted;

        public void SetOrderInLayer()
        {
            if (_sorted)
                return;

            _textTitle.SortingOrder += 3;
            _background.SortingOrder += 3;

            icon.ToList().ForEach(i => i.iconSprite.SortingOrder += 3);
            textValue.ToList().ForEach(i => i.SortingOrder += 3);
            
            _sorted = true;
        }
    }
}
