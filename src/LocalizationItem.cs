/*
 * Once on Start, puts the localized string for stringId on this object's tk2dTextMesh, or, if
 * there is none, on its UI Text.
 */
using UnityEngine;
using UnityEngine.UI;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class LocalizationItem : MonoBehaviour
    {
        public string stringId;

        private void Start()
        {
            tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
            if (textMesh != null)
            {
                textMesh.text = LocalizationManager.GetLocalizedString(stringId);
                // Commit rebuilds the tk2d mesh so the new text is shown.
                textMesh.Commit();
                return;
            }
            Text uiText = GetComponent<Text>();
            if (uiText)
            {
                uiText.text = LocalizationManager.GetLocalizedString(stringId);
            }
        }
    }
}
