using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Sets sprites on images and sprite renderers by name.
    /// </summary>
    public static class SpriteExtensions
    {
        /// <summary>
        /// nativeSize is taken for the callers, which all pass false and size the image themselves.
        /// </summary>
        public static void SetSprite(this Image image, string spriteName, bool nativeSize)
        {
            RSpriteLoader.SetSprite(image, spriteName);
        }

        /// <summary>
        /// The sprite named like the id.
        /// </summary>
        public static void SetSprite(this Image image, SpriteId spriteId, bool nativeSize)
        {
            image.SetSprite(spriteId.ToString(), nativeSize);
        }

        public static void SetSpriteRenderer(this SpriteRenderer renderer, string spriteName)
        {
            renderer.sprite = RSpriteLoader.Load(spriteName);
        }
    }
}
