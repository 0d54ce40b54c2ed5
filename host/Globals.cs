// The global objects, made once at the start and kept across scene loads, as the game's first scene holds them.
using System;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Holds the one method that builds the global objects in turn; the Music table decides which
    /// audio clip ids go to the music list and which go to the sound list.
    /// </summary>
    public static class Globals
    {
        /// <summary>
        /// The clip ids treated as music. Every other AudioClipId counts as a sound, so a new music
        /// id has to be added here or it ends up in the sound list.
        /// </summary>
        private static readonly AudioClipId[] Music =
        {
            AudioClipId.music_main_menu, AudioClipId.music_comics, AudioClipId.music_01, AudioClipId.music_02, AudioClipId.music_03
        };

        public static void Make()
        {
            // Each Kit.Add call puts one component on its own named object; the pairs that follow
            // give field names and their values.
            Kit.Add<Player>(Kit.Obj("Player"));
            Kit.Add<ProjectSettings>(Kit.Obj("ProjectSettings"), "language", "en", "isTrophiesEnabled", true,
                "showLocalizedGameName", false, "copyright", "(c) Studio", "isIXVOTRA_build", false,
                "cursorTexture", new Texture2D(32, 32) { name = "cursor" });
            Kit.Add<LocalizationManager>(Kit.Obj("LocalizationManager"));
            Kit.Add<AppTimer>(Kit.Obj("AppTimer"));
            // Reading Prefabs.WaterlilyAnimation builds the planting library the first time it is
            // read; later reads get the cached one.
            Kit.Add<AnimationsLibsManager>(Kit.Obj("AnimationsLibsManager"), "waterlilySpriteAnimation", Prefabs.WaterlilyAnimation);
            var sounds = new List<AudioClipEntity>();
            var music = new List<AudioClipEntity>();
            // Walks every AudioClipId value in enum order, so each id gets exactly one entity with
            // a clip named after it.
            foreach (AudioClipId id in Enum.GetValues(typeof(AudioClipId)))
            {
                // For example, music_01 is found in Music, so its clip gets length 120 and volume
                // 0.8. An id not in Music gets length 1 and volume 1 and goes to sounds.
                bool isMusic = Array.IndexOf(Music, id) >= 0;
                var entity = new AudioClipEntity();
                Kit.Set(entity, "id", id, "targetAudioClip", new AudioClip { name = id.ToString(), length = isMusic ? 120f : 1f },
                    "volume", isMusic ? 0.8f : 1f);
                (isMusic ? music : sounds).Add(entity);
            }
            // AudioManager is added last, after the loop has filled both lists.
            Kit.Add<AudioManager>(Kit.Obj("AudioManager"), "soundAudioClipEntities", sounds, "musicAudioClipEntities", music);
        }
    }
}
