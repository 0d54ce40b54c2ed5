using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
	public class CopyrightText : UnityEngine.MonoBehaviour
	{
		public tk2dTextMesh copyrightText;

		public UnityEngine.UI.Text m_CopyrightText;

		private void Start()
		{
			// A tk2d text mesh takes priority; otherwise a UI Text on the same object is used, and
			// with neither nothing is set.
			if (copyrightText)
			{
				copyrightText.text = wqGlobalSingletonBehaviour<ProjectSettings>.I.copyright;
				copyrightText.Commit();
				return;
			}
			m_CopyrightText = GetComponent<Text>();
			if (m_CopyrightText)
			{
				m_CopyrightText.text = wqGlobalSingletonBehaviour<ProjectSettings>.I.copyright;
			}
		}
	}
}
