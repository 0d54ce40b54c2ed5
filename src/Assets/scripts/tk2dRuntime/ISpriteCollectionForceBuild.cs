using UnityEngine;

namespace tk2dRuntime
{
	/// <summary>
	/// Implemented by items that use a sprite collection, so they can be rebuilt when necessary.
	/// </summary>
	public interface ISpriteCollectionForceBuild {
	    /// <summary>
	    /// Reports whether this item draws sprites from the given collection.
	    /// </summary>
	    bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
	    
	    void ForceBuild();
	}
}
