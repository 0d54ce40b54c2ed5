/*
 * Flies a seed sprite from one point to another along an arched quadratic Bezier curve while star
 * particles play, then stops itself once the particles have faded.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectSeed : EffectBase
	{
		public tk2dSpriteCollectionData seedAtlas;

		public tk2dSprite seedSprite;

		public UnityEngine.ParticleSystem starParticles;

		public void Play(Vector3 from, Vector3 to, int seedIndex)
		{
			Play();
			seedSprite.SetSprite(seedAtlas, "seed_magic_tree_" + seedIndex);
			StartCoroutine(Flying(from, to));
		}

		private System.Collections.IEnumerator Flying(Vector3 from, Vector3 to)
		{
			// The flight runs at the target's depth.
			from.z = to.z;

			Vector3 fly_direction = (to - from);
			float distance = fly_direction.magnitude;
			fly_direction.Normalize();

			// The control point sits halfway along the line, lifted to 200 units above the higher
			// endpoint, which gives the arc.
			Vector3 middle_pnt = from + fly_direction * (distance / 2);
			middle_pnt.y = (Mathf.Max(from.y, to.y) + 200);

			float curr_distance = 0;
			Vector3 off = Vector3.zero;
			Vector3 add = Vector3.zero;

			starParticles.Play();

			// If from and to coincide, distance is 0 and the loop is skipped.
			while (curr_distance < distance)
			{
				// Progress advances 900 units per second of GUI time along the straight line, so a
				// 900-unit flight takes about a second; the last step can push t past 1, hence the
				// snap to the target afterwards.
				off = fly_direction * 900 * wqGlobalSingletonBehaviour<AppTimer>.Instance.guiDTime;
				curr_distance += off.magnitude;
				add = GetCurveValue(from, middle_pnt, to, curr_distance / distance);
				transform.position = add;
				yield return 0;
			}

			transform.position = to;

			// Particles keep emitting for 2 s after landing, then get 0.5 s to die out before
			// Stop.
			yield return new WaitForSeconds(2);
			starParticles.Stop();
			yield return new WaitForSeconds(0.5f);
			Stop();
		}

		private static Vector3 GetCurveValue(Vector3 _p0, Vector3 _p1, Vector3 _p2, float _t)
		{
			// Bernstein form of the curve; at t = 0.5 it gives 0.25 p0 + 0.5 p1 + 0.25 p2.
			return _p0 * ((1f - _t) * (1f - _t)) + _p1 * (2f * _t * (1f - _t)) + _p2 * (_t * _t);
		}
	}
}
