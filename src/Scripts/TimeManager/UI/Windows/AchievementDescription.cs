/*
 * A tooltip panel that shows the localized title and body for an achievement or trophy element. It
 * sits 180 units above or below the element depending on offsetDirection and keeps its own z. The
 * achievement overload also clamps the position to the camera's native resolution.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
	public class AchievementDescription : MonoBehaviour
	{
		public tk2dTextMesh titleLabel;
		public tk2dTextMesh bodyLabel;
		public GameObject panel;

		// in tk2dPixelPerfect coordinate system
		private const float ACHIEVEMENT_DESCRIPTION_Y_OFFSET = 180;

		private Vector3 targetPos = Vector3.zero;
		private string strTitle = "";
		private string strBody = "";

		private tk2dCamera _camera;

		void Awake()
		{
			// The camera is looked up once here; the achievement overload of Show reads its
			// resolutions.
			_camera = FindObjectOfType<tk2dCamera>();
		}

		public void Show(AchievementElement targetObj, float offsetDirection)
		{
			GameConsts.GetTrophieStrings(targetObj.type, out strTitle, out strBody);

			// to not go out of the screen bounds
			Vector3 pos = targetObj.transform.position;
			// A target aspect between 1.76 and 1.78 counts as 16:9 (16/9 ≈ 1.778) and is clamped
			// to the full native width. Other aspects are kept 400 units inside each side, e.g. a
			// native width of 1920 gives ±560 instead of ±960.
			float ratio = _camera.TargetResolution.x / _camera.TargetResolution.y;

			// ratio 16:9
			if (ratio > 1.76f && ratio < 1.78f)
			{
				pos.x = Mathf.Clamp(pos.x, -_camera.NativeResolution.x / 2, _camera.NativeResolution.x / 2);
				pos.y = Mathf.Clamp(pos.y, -_camera.NativeResolution.y / 2, _camera.NativeResolution.y / 2);

			}
			else
			{
				pos.x = Mathf.Clamp(pos.x, -_camera.NativeResolution.x / 2 + 400, _camera.NativeResolution.x / 2 - 400);
				pos.y = Mathf.Clamp(pos.y, -_camera.NativeResolution.y / 2, _camera.NativeResolution.y / 2);
			}

			titleLabel.text = LocalizationManager.GetLocalizedString(strTitle);
			// The achievement title sits 40 units up; the trophy overload puts it at 0.
			titleLabel.transform.localPosition = new Vector3(0, 40, 0);

			titleLabel.Commit();

			bodyLabel.text = LocalizationManager.GetLocalizedString(strBody);
			bodyLabel.Commit();

			targetPos = pos;


			targetPos.z = transform.position.z;

			// offsetDirection 1 places the panel 180 units above the target, and −1 places it 180
			// below.
			targetPos.y += offsetDirection * ACHIEVEMENT_DESCRIPTION_Y_OFFSET;

			transform.position = targetPos;

			panel.SetActive(true);
		}

		public void Show(TrophyElement targetObj, float offsetDirection)
		{
			GameConsts.GetTrophieStrings(targetObj.type, out strTitle, out strBody);

			titleLabel.text = LocalizationManager.GetLocalizedString(strTitle);
			titleLabel.transform.localPosition = new Vector3(0, 0, 0);

			titleLabel.Commit();

			bodyLabel.text = LocalizationManager.GetLocalizedString(strBody);
			bodyLabel.Commit();

			targetPos = targetObj.transform.position;

			targetPos.z = transform.position.z;

			targetPos.y += offsetDirection * ACHIEVEMENT_DESCRIPTION_Y_OFFSET;

			transform.position = targetPos;

			panel.SetActive(true);
		}

		public void Hide()
		{
			panel.SetActive(false);
		}
	}
}
