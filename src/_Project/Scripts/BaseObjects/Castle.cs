/*
 * Shows a castle as particles only until it is restored. Init builds the sprite's collider but
 * hides its renderer and runs the idle particles. Restore reveals the sprite, swaps to the other
 * particle set, sets isRestore and starts an endless alpha pulse.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Castle : BaseBuilding
    {
        public GameObject Idle_Particles;
        public GameObject Dead_Particles;

        [HideInInspector]public bool isRestore = false;

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            spriteObject.ForceCreateCollider();

            spriteObject.GetComponent<Renderer>().enabled = false;
            Idle_Particles.SetActive(true);
            Dead_Particles.SetActive(false);
        }

        public void Restore()
        {
            spriteObject.GetComponent<Renderer>().enabled = true;
            Idle_Particles.SetActive(false);
            Dead_Particles.SetActive(true);

            StartCoroutine(CastleAnimation());
            isRestore = true;
        }

        private IEnumerator CastleAnimation()
        {
            Color startColor = spriteObject.color;

            // Alpha follows Mathf.PingPong(Time.time, 1), so it rises from 0 to 1 and falls back
            // over two seconds while RGB stays at the starting colour. The loop yields once per
            // frame and runs for as long as the coroutine lives.
            while(true)
            {
                spriteObject.color = new Color(
                        startColor.r,
                        startColor.g,
                        startColor.b,
                        Mathf.PingPong(Time.time, 1));

                yield return null;
            }
        }
    }
}
