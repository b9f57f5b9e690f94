// Replaces 2D Toolkit's tk2dBaseSprite, tk2dSprite, tk2dSlicedSprite, tk2dSpriteCollectionData, tk2dSpriteDefinition, tk2dSpriteAnimator and tk2dStaticSpriteBatcher: nothing is drawn, they keep their values.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    // The definition shown, null until a sprite of the collection is set.
    public tk2dSpriteDefinition CurrentSprite { get; private set; }

    public bool SetSprite(string name) { return SetSprite(Collection, name); }

    // False, and the sprite unchanged, when the collection has no sprite of that name.
    public bool SetSprite(tk2dSpriteCollectionData collection, string name)
    {
        tk2dSpriteDefinition def = collection == null ? null : collection.GetSpriteDefinition(name);
        if (def == null) return false;
        Collection = collection;
        CurrentSprite = def;
        return true;
    }

    // The shown sprite's bounds, scaled.
    public Bounds GetBounds()
    {
        return CurrentSprite == null ? new Bounds() : new Bounds(Vector3.Scale(CurrentSprite.center, scale), Vector3.Scale(CurrentSprite.size, scale));
    }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();

    public tk2dSpriteDefinition GetSpriteDefinition(string name) { return spriteDefinitions.Find(d => d.name == name); }
}

// A sprite of a collection: its name and its local bounds.
[Serializable]
public class tk2dSpriteDefinition
{
    public string name;
    public Vector3 center, size;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public bool IsPlaying { get; private set; }
    public bool Paused { get; private set; }

    public void Play()
    {
        IsPlaying = true;
        Paused = false;
    }

    // Nothing is drawn, so the start time changes nothing seen.
    public void PlayFrom(float clipStartTime) { Play(); }

    public void Pause() { Paused = true; }
    public void Resume() { Paused = false; }
    public void Stop() { IsPlaying = false; }
    public void StopAndResetFrame() { Stop(); }
}

public class tk2dStaticSpriteBatcher : MonoBehaviour { }
