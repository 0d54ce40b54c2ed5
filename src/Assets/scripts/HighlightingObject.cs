/*
 * Draws attention to an object by pulsing a transparent copy of its sprite. Start finds the
 * ObjectsHighlighter, looks up a sprite of the same name in its highlighting atlas, and builds a
 * child tk2dSprite at alpha 0. Highlight then runs a coroutine that fades this copy in and out.
 * ShouldBeHighlighted asks GameLogicManager whether the object has an action that is reachable and
 * affordable.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace TimeManagerEngine
{
    public class HighlightingObject : MonoBehaviour
    {
        /// <summary>
        /// Stays null when Start returns early, so only objects that registered with the
        /// highlighter get an overlay.
        /// </summary>
        tk2dSprite highlightSprite;

        const float HIGHLIGHT_DURATION = 0.6f;
        /// <summary>
        /// With these values one highlight lasts about 3 × (0.6 + 0.6) = 3.6 seconds.
        /// </summary>
        const int HIGHLIGHT_TIMES = 3;
        const float HIGHLIGHT_INTERVAL_BETWEEN_TIMES = 0.0f;

        bool highlightingNow = false;

        // FOR NOT BREAKING ROOT OBJECT
        BaseObject currentBaseObj;
        ObjectsHighlighter objHighlighter;

        void Start()
        {
            // get self variables
            tk2dSprite mySprite = GetComponent<tk2dSprite>();

            // if no renderer - destroy script
            if (!GetComponent<Renderer>().enabled)
            {
                // A disabled renderer removes only this component; the object itself stays.
                Destroy(this);
                return;
            }

            // get separate highlighting atlas
            objHighlighter = FindObjectOfType<ObjectsHighlighter>();
            
            if (objHighlighter == null)
            {
                // just don't activate coroutine
                return;
            }

            // add sprite from atlas by id
            int sprId = objHighlighter.HighlightingAtlas.GetSpriteIdByName(mySprite.CurrentSprite.name, -1);

            // -1 is the default passed to GetSpriteIdByName and marks a name missing from the
            // atlas.
            if (sprId == -1)
            {
                return;
            }

            // catch base object
            currentBaseObj = GetComponent<BaseMapObject>();

            // register itself into manager's array
            objHighlighter.RegisterHighlightingObject(this);

            // CREATE NEW OBJECT WITH SPRITE ON UP

            // create new child object
            Transform highlightTransform = new GameObject("highlightElement").transform;
            // Zero local offset and identity rotation keep the overlay exactly on top of the
            // original sprite.
            highlightTransform.parent = transform;
            highlightTransform.localPosition = Vector3.zero;
            highlightTransform.localRotation = Quaternion.identity;

            // add tk2dSprite
            highlightSprite = highlightTransform.gameObject.AddComponent<tk2dSprite>();
            highlightSprite.Collection = objHighlighter.HighlightingAtlas;
            highlightSprite.spriteId = sprId;

            // set transparency to zero
            Color tmpColor = highlightSprite.color;
            tmpColor.a = 0.0f;
            highlightSprite.color = tmpColor;

            highlightingNow = false;
        }

        public void Highlight()
        {
            // The flag keeps a second call from starting an overlapping coroutine; an inactive
            // object cannot run coroutines at all.
            if (highlightingNow) return;
            if (!gameObject.activeInHierarchy) return;

            StartCoroutine(HighlightCoroutine());
        }

        IEnumerator HighlightCoroutine()
        {
            highlightingNow = true;

            var highlightSpriteColor = highlightSprite.color;

            for (int i = 0; i < HIGHLIGHT_TIMES; i++)
            {
                float timePast = 0.0f;

                while (timePast < HIGHLIGHT_DURATION)
                {
                    // Alpha rises linearly from 0 towards 1; for example, 0.3 s into a pulse gives
                    // 0.5.
                    highlightSpriteColor.a = timePast / HIGHLIGHT_DURATION;

                    highlightSprite.color = highlightSpriteColor;

                    timePast += Time.deltaTime;
                    yield return null;
                }

                timePast = 0.0f;

                while (timePast < HIGHLIGHT_DURATION)
                {
                    highlightSpriteColor.a = 1.0f - timePast / HIGHLIGHT_DURATION;

                    highlightSprite.color = highlightSpriteColor;

                    timePast += Time.deltaTime;
                    yield return null;
                }

                // Forces alpha to exactly 0, since the last fade-out frame can leave a small
                // remainder.
                highlightSpriteColor.a = 0.0f;
                highlightSprite.color = highlightSpriteColor;

                yield return new WaitForSeconds(HIGHLIGHT_INTERVAL_BETWEEN_TIMES);
            }

            highlightingNow = false;
        }

        void OnEnable()
        {
            // deactivating the object stopped the coroutine mid-pulse: end that pulse so it can highlight again
            if (!highlightingNow) return;
            highlightingNow = false;
            Color tmpColor = highlightSprite.color;
            tmpColor.a = 0.0f;
            highlightSprite.color = tmpColor;
        }

        public bool ShouldBeHighlighted()
        {
            // если объект не активен, то у него колайдер тоже отключается - поэтому ничего не никогда не подсвечивается
            if (!currentBaseObj.GetComponent<Collider>().enabled) return false;

            // Passing true lets a busy object still count as highlightable. CheckIfActionCanBeDone
            // may open the no-well panel for garden trees.
            var action = wqLocalSingletonBehaviour<GameLogicManager>.I.GetAvailableAction(currentBaseObj, true);

            if (action == ActionType.Act_None) return false;

            if (!wqLocalSingletonBehaviour<GameLogicManager>.I.PathExists(action, currentBaseObj)) return false;

            return wqLocalSingletonBehaviour<GameLogicManager>.I.CheckIfActionCanBeDone(action, currentBaseObj);
        }
    }
}
