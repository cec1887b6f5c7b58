/*
 * Loads sprites by name from one Resources folder, and can put a loaded sprite straight onto a UI
 * Image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Sprites by name, from Resources/UI/Sprites.
    /// </summary>
    public static class RSpriteLoader
    {
        private const string SpriteFolder = "UI/Sprites/";

        public static Sprite Load(string spriteName)
        {
            // The name Star would load UI/Sprites/Star; a missing sprite gives null.
            return Resources.Load<Sprite>(SpriteFolder + spriteName);
        }

        public static void SetSprite(Image image, string spriteName)
        {
            image.sprite = Load(spriteName);
        }
    }
}
