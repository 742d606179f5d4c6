/*
 * Sets the sprite of the SpriteRenderer on its own object to the entry of sprites at the config's
 * spriteIndex.
 */
using System.Collections.Generic;
using UnityEngine;

public class Web : MonoBehaviour
{
    [SerializeField] private List<Sprite> sprites;

    public void SetSpriteByConfig(WebConfig config)
    {
        GetComponent<SpriteRenderer>().sprite = sprites[config.spriteIndex];
    }
}
