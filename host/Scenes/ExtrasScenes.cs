// The extras scenes ExtrasArt, ExtrasMusic and ExtrasGuide, which the main menu's extras window leads to. ExtrasArt and
// ExtrasGuide hold nothing of the game's code; ExtrasMusic holds a button for each of its five tracks, which plays the
// track (AudioManager.PlayExtrasMusicByID, its buttons' handler).
using UnityEngine;

namespace Host
{
    public static class ExtrasScenes
    {
        public static void Build()
        {
        }

        public static void BuildMusic()
        {
            GameObject tracks = Kit.Obj("Tracks");
            for (int i = 0; i < 5; i++)
            {
                int track = i;
                tk2dUIItem button = Kit.Button(tracks, "ButtonTrack" + (i + 1), null, null);
                button.transform.localPosition = new Vector3(0f, 200f - 100f * i, 0f);
                Kit.SpriteOn<tk2dSprite>(button.gameObject, "btn_track");
                button.OnClick += () => AudioManager.I.PlayExtrasMusicByID(track);
            }
        }
    }
}
