/*
 * Models a multi-hit doll whose texture shows its remaining Hp. Each hit plays either a hurt sound
 * or a destroy sound, followed by a flash.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Context.Game3D
{
    public class Doll : FallableElement
    {
        protected override string GetTextureName()
        {
            // A doll with 3 Hp, for example, shows "Doll_3".
            return string.Format("Doll_{0}", Hp);
        }

        public override void DoDamage()
        {
            base.DoDamage();
            // The hurt sound plays while Hp remains, and the destroy sound plays at exactly zero.
            if (Hp > 0)
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.DollHurt, true);
            }
            else if (Hp == 0)
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.DollDestroy, true);
            }

            ResetTextureEffect();
        }
        protected override void PlayExplodeEffect()
        {
            // Loads the shared taowa effect asynchronously and places it, unrotated, at the doll's
            // position when loading completes.
            RInstancePrefabLoader.Load("Prefabs/Effects/prefab/vfx_taowa.prefab", true, SingletonMonoBehaviour<GameController>.Instance.EffectsLayer, (ok, go1) =>
            {
                if (ok)
                {
                    GameObject go = (GameObject) go1;
                    go.transform.eulerAngles = Vector3.zero;
                    go.transform.position = this.transform.position;
                    GameObject.Destroy(go, 1f);
                }
            });
            
        }
    }
}
