/*
 * Models a dog toy that needs two hits. The first hit colors an uncolored toy with the tapped
 * color. A hit on a colored toy applies base damage and plays the destroy sound. The explosion
 * prefab is loaded asynchronously by color.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Context.Game3D
{
    public class DogToy : FallableElement
    {
        protected override string GetTextureName()
        {
            string colorName = GetColorName();
            // The sprite follows the color, so an uncolored toy and a colored one use different
            // textures.
            return string.Format("DogToy_{0}", colorName);
        }

        protected override void SetFixedHp()
        {
            base.SetFixedHp();

            // Base setup runs first, then Hp is fixed at 1.
            Hp = 1;
        }

        public override void DoDamage()
        {
            if (Color == ElementColor.Unknow)
            {
                // The toy takes a color only when the tapped color's enum value is above Unknow.
                // Any other hit leaves it unchanged.
                if (SingletonMonoBehaviour<GameController>.Instance.tapElementColor > ElementColor.Unknow)
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.DogToyHurt, true);
                    Color = SingletonMonoBehaviour<GameController>.Instance.tapElementColor;
                    ResetTexture();
                }
            }
            else
            {
                // An already colored toy takes real damage here.
                base.DoDamage();
                ManagerMediator.AudioManager.PlayAudio(AudioId.DogToyDestroy, true);
            }
            
            // The hit flash plays in both branches.
            ResetTextureEffect();
        }

        protected override bool NeedFly()
        {
            return false;
        }

        protected override void PlayExplodeEffect()
        {
            // The prefab path includes the color, and loading is asynchronous. The effect is
            // placed at the toy's position at the time the load finishes, and is destroyed after 1
            // s.
            RInstancePrefabLoader.Load(string.Format("Prefabs/Effects/prefab/DogToy{0}.prefab", Color), true, SingletonMonoBehaviour<GameController>.Instance.EffectsLayer, (ok, go1) =>
            {
                if (ok)
                {
                    GameObject go = (GameObject)go1;
                    go.transform.eulerAngles = Vector3.zero;
                    go.transform.position = this.transform.position;
                    GameObject.Destroy(go, 1f);
                }
            });
        }
    }
}
