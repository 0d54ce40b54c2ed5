/*
 * Every 15 seconds of frame time, calls Highlight on each registered object whose
 * ShouldBeHighlighted returns true, after dropping null entries from the registration list.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

namespace TimeManagerEngine
{
    public class ObjectsHighlighter : MonoBehaviour
    {
        public tk2dSpriteCollectionData HighlightingAtlas
        {
            get { return highlightingAtlas; }
        }
        
        
        [SerializeField]
        private tk2dSpriteCollectionData highlightingAtlas; 
        
        private List<HighlightingObject> highlightingObjects = new List<HighlightingObject>();
        
        private const float HIGHLIGHT_ALL_OBJECTS_INTERVAL = 15;
        private float timePast = 0;

        public void RegisterHighlightingObject(HighlightingObject ho)
        {
            highlightingObjects.Add(ho);
        }
        
        private void HighlightObjects()
        {
            GetObjectsShouldBeHighlight().Do(x => x.Highlight());
        }
        
        private void Update()
        {
            timePast += Time.deltaTime;
            // Time.deltaTime is in seconds. The counter is reset to zero rather than reduced by
            // 15, so any overshoot is dropped and a pass runs on the first frame after more than
            // 15 seconds.
            if (timePast > HIGHLIGHT_ALL_OBJECTS_INTERVAL)
            {
                timePast = 0;
                HighlightObjects();
            }
        }

        private List<HighlightingObject> GetObjectsShouldBeHighlight()
        {
            CleanHighlightingObjects();
            
            return highlightingObjects
                .Where(x => x.ShouldBeHighlighted())
                .ToList();
        }

        private void CleanHighlightingObjects()
        {
            for (int i = 0; i < highlightingObjects.Count; i++)
            {
                if (highlightingObjects[i] == null)
                {
                    highlightingObjects.RemoveAt(i);
                    // Steps back so the element that RemoveAt shifted into slot i is checked too;
                    // without it, the second of two adjacent nulls would stay in the list.
                    i--;
                }
            }
        }
    }
}
