// Stand-in for 2D Toolkit's sprites: tk2dSpriteCollectionData (an atlas, here the list of its sprite names),
// tk2dSpriteDefinition, tk2dBaseSprite, tk2dSprite and tk2dFilledSprite. A sprite shows one sprite of its
// collection, by id; there is no mesh, so color, scale, fill and sorting order are kept as plain values.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
    /// <summary>The names of the collection's sprites; a sprite's id is its index here.</summary>
    public List<string> spriteNames = new List<string>();

    public int Count { get { return spriteNames.Count; } }

    public int GetSpriteIdByName(string name)
    {
        return GetSpriteIdByName(name, 0);
    }

    /// <summary>The id of the sprite of that name, or defaultValue when the collection has none.</summary>
    public int GetSpriteIdByName(string name, int defaultValue)
    {
        int id = spriteNames.IndexOf(name);
        return id >= 0 ? id : defaultValue;
    }

    /// <summary>For the host: the id of the sprite of that name, added to the collection if missing.</summary>
    public int AddSprite(string name)
    {
        int id = spriteNames.IndexOf(name);
        if (id >= 0) return id;
        spriteNames.Add(name);
        return spriteNames.Count - 1;
    }
}

public class tk2dSpriteDefinition
{
    public string name;

    public tk2dSpriteDefinition(string name)
    {
        this.name = name;
    }
}

public abstract class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] private tk2dSpriteCollectionData collection;
    [SerializeField] private int _spriteId;
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private Vector3 _scale = Vector3.one;
    [SerializeField] private int renderLayer;

    public tk2dSpriteCollectionData Collection
    {
        get { return collection; }
        set
        {
            collection = value;
            _spriteId = ClampId(_spriteId);
        }
    }

    /// <summary>The shown sprite's index in the collection (kept within the collection's sprites).</summary>
    public int spriteId
    {
        get { return _spriteId; }
        set
        {
            _spriteId = ClampId(value);
            Build();
        }
    }

    /// <summary>The shown sprite, or null when the sprite has no collection or it has no sprites.</summary>
    public tk2dSpriteDefinition CurrentSprite
    {
        get
        {
            string spriteName = CurrentSpriteName;
            return spriteName != null ? new tk2dSpriteDefinition(spriteName) : null;
        }
    }

    /// <summary>For the host: the shown sprite's name, or null when there is none.</summary>
    public string CurrentSpriteName
    {
        get
        {
            if (collection == null || _spriteId < 0 || _spriteId >= collection.spriteNames.Count) return null;
            return collection.spriteNames[_spriteId];
        }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public float alpha
    {
        get { return _color.a; }
        set { _color.a = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    public int SortingOrder
    {
        get { return renderLayer; }
        set { renderLayer = value; }
    }

    public bool SetSprite(string spriteName)
    {
        return SetSprite(collection, spriteName);
    }

    /// <summary>Shows the named sprite of that collection; logs an error and keeps the old one when it lacks it.</summary>
    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        int id = newCollection != null ? newCollection.GetSpriteIdByName(spriteName, -1) : -1;
        if (id == -1)
        {
            string collectionName = newCollection != null ? newCollection.name : "null";
            Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName + " (" + collectionName + ")");
            return false;
        }
        SetSprite(newCollection, id);
        return true;
    }

    public void SetSprite(int newSpriteId)
    {
        SetSprite(collection, newSpriteId);
    }

    public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
    {
        collection = newCollection;
        spriteId = newSpriteId;
    }

    /// <summary>Rebuilds the mesh in tk2d; the stand-in has none.</summary>
    public virtual void Build()
    {
    }

    /// <summary>Fits a collider to the sprite's outline in tk2d; the stand-in has no outline, so the object's
    /// collider stays as the host made it.</summary>
    public void ForceCreateCollider()
    {
    }

    private int ClampId(int id)
    {
        if (collection == null || collection.spriteNames.Count == 0) return id;
        return Mathf.Clamp(id, 0, collection.spriteNames.Count - 1);
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dFilledSprite : tk2dBaseSprite
{
    [SerializeField] private float _fillAmount = 1f;

    /// <summary>How much of the sprite is shown, 0 to 1.</summary>
    public float fillValue
    {
        get { return _fillAmount; }
        set { _fillAmount = Mathf.Clamp01(value); }
    }
}
