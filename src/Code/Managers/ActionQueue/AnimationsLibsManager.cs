using UnityEngine;

namespace TimeManagerEngine
{
/// <summary>
/// Animations libs manager.
/// </summary>
public class AnimationsLibsManager:wqGlobalSingletonBehaviour<AnimationsLibsManager>
{
    [SerializeField] private tk2dSpriteAnimation waterlilySpriteAnimation;
    /// <summary>
    /// Gets the sprite animation for object.
    /// </summary>
    /// <returns>The sprite animation for object.</returns>
    /// <param name="obj">Object.</param>
    public tk2dSpriteAnimation GetSpriteAnimationForObj(BaseObject obj)
    {
        // Only waterlilies have an animation here; every other object gets null, which callers
        // must handle.
        if (obj.IsWaterlily)
        {
            return waterlilySpriteAnimation;
        }
        return null;
    }
}
}
