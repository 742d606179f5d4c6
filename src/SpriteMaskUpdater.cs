/*
 * Keeps a SpriteMask showing the mask paired with whatever sprite a SpriteRenderer shows, and
 * mirrors it when the renderer is flipped on x. Awake builds a sprite-to-mask lookup from the
 * serialized pairs and then applies it once. Update applies it again only when the sprite or the
 * flip state has changed since the last time.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteMaskUpdater : MonoBehaviour {

    [SerializeField]
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private SpriteMask spriteMask;
    [SerializeField]
    private List<SpriteMaskPair> spriteMaskPairList;
    private Dictionary<Sprite, Sprite> spriteMaskDictionary;
    private Sprite lastSprite;
    private bool lastFlipX;

    void Awake () {
        CreateDictionaryFromList();
        UpdadeMask();
	}

	void Update () {
        if (lastSprite != spriteRenderer.sprite || lastFlipX != spriteRenderer.flipX) {
            UpdadeMask();
        }
	}

    void UpdadeMask() {
        // Sprites without a pair, and no sprite, clear the mask.
        spriteMask.sprite = spriteRenderer.sprite != null && spriteMaskDictionary.ContainsKey(spriteRenderer.sprite) ? spriteMaskDictionary[spriteRenderer.sprite] : null;
        lastSprite = spriteRenderer.sprite;
        lastFlipX = spriteRenderer.flipX;
        // Mirrors the mask by turning this object 180 degrees about y whenever the renderer's
        // flipX is set.
        transform.rotation = spriteRenderer.flipX ? Quaternion.Euler(0, 180, 0) : Quaternion.Euler(0, 0, 0);
    }

    void CreateDictionaryFromList() {
        spriteMaskDictionary = new Dictionary<Sprite, Sprite>();
        foreach (SpriteMaskPair pair in spriteMaskPairList) {
            // Dictionary.Add throws on a duplicate or null sprite key.
            spriteMaskDictionary.Add(pair.sprite, pair.mask);
        }
    }
}

[System.Serializable]
public class SpriteMaskPair {
    public Sprite sprite;
    public Sprite mask;
}
