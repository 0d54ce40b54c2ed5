/*
 * Adds an icon view and text mesh to EffectDefault playback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TimeManagerEngine
{
	public class EffectResource : EffectDefault
	{
		public GameIconView icon;
		public tk2dTextMesh value;
	}
}
