/*
 * Sets up a market that trades one resource for another. The trade is decoded from
 * additionalInfo_1 and additionalInfo_2, and its labels and icons are filled in; decorative lights
 * blink at random. ShowInfoPanel colours each amount by whether the player holds enough of it,
 * then clamps the trade panel inside the camera's native resolution before showing it.
 * HideInfoPanel hides the panel again.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
    public class Hall : BaseBuilding
    {
        private const float MinTimeToToggleLight = 5.0f;
        private const float MaxTimeToToggleLight = 15.0f;
        
        #region Fields

        public GameObject tradePanel;

        public tk2dTextMesh lbl_title;

        public GameIconView icon_from;
        public tk2dTextMesh lbl_from;

        public GameIconView icon_to;
        public tk2dTextMesh lbl_to;

        public ResourcesAmount res_from;
        public ResourcesAmount res_to;

        public ResourceType type_from;
        public ResourceType type_to;

        public Color enoughColor;
        public Color notEnoughColor;

        public List<GameObject> lights;

        private tk2dCamera _camera;
        #endregion

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            // Each light starts on or off with even odds and then flips itself on its own
            // schedule.
            lights.ForEach(a =>
            {
                ToggleLight(a, Random.value < 0.5f);
            });
            
            // Each value packs the type times 1000 plus the amount: 3025 gives resource type 3 and
            // amount 25, so amounts must stay below 1000.
            type_from = (ResourceType) (additionalInfo_1 / 1000);
            int value_from = additionalInfo_1 % 1000;

            type_to = (ResourceType) (additionalInfo_2 / 1000);
            int value_to = additionalInfo_2 % 1000;

            lbl_title.text = LocalizationManager.GetLocalizedString("game_hnt_market");
            lbl_title.Commit();

            // FROM
            icon_from.SetIcon(type_from);
            lbl_from.text = value_from.ToString();
            lbl_from.Commit();

            res_from = new ResourcesAmount();

            res_from[type_from] = value_from;

            // TO
            icon_to.SetIcon(type_to);
            lbl_to.text = value_to.ToString();
            lbl_to.Commit();

            res_to = new ResourcesAmount();

            res_to[type_to] = value_to;

            _camera = FindObjectOfType<tk2dCamera>();
        }

        /// <summary>
        /// Sets the light's state, then schedules the opposite state after a random delay of 5 to
        /// 15 seconds. Each light keeps toggling for as long as the scheduled calls run, and a null
        /// light ends its chain.
        /// </summary>
        private void ToggleLight(GameObject light, bool isEnabled)
        {
            if (light == null)
            {
                return;
            }
            light.SetActive(isEnabled);
			float nextTimeToToggleLight = Random.Range(MinTimeToToggleLight, MaxTimeToToggleLight);
            Schedule.Action(
                () =>
                {
                    ToggleLight(light, !isEnabled);
                }, nextTimeToToggleLight);
            
        }
        
        public void ShowInfoPanel()
        {
            // Both sides are compared against the player's own stock of that type. The "to" label
            // therefore turns notEnoughColor when the player holds less of the resource it would
            // receive.
            if(Player.I.ResourcesHave[type_from] >= res_from[type_from])
            {
                lbl_from.color = enoughColor;
            }
            else
            {
                lbl_from.color = notEnoughColor;
            }

            if(Player.I.ResourcesHave[type_to] >= res_to[type_to])
            {
                lbl_to.color = enoughColor;
            }
            else
            {
                lbl_to.color = notEnoughColor;
            }

            Vector3 pos = tradePanel.transform.position;

            var ratio = _camera.TargetResolution.x / _camera.TargetResolution.y;
            // A width-to-height ratio between 1.76 and 1.78 is 16:9, about 1.778. At that ratio
            // the panel may reach the horizontal edges, while other ratios keep it 150 units in
            // from each side. Vertically it always stays 200 units inside.
            if (ratio > 1.76f && ratio < 1.78f)
            {
                pos.x = Mathf.Clamp(pos.x, -_camera.NativeResolution.x / 2f, _camera.NativeResolution.x / 2f);
                pos.y = Mathf.Clamp(pos.y, - _camera.NativeResolution.y / 2f + 200, _camera.NativeResolution.y / 2f - 200);
            }
            else
            {
                pos.x = Mathf.Clamp(pos.x, -_camera.NativeResolution.x / 2f + 150, _camera.NativeResolution.x / 2f - 150);
                pos.y = Mathf.Clamp(pos.y, - _camera.NativeResolution.y / 2f + 200, _camera.NativeResolution.y / 2f - 200);
            }
            
            tradePanel.transform.position = pos;
            
            tradePanel.SetActive(true);
        }        

        public void HideInfoPanel()
        {
            tradePanel.SetActive(false);
        }
    }
}
