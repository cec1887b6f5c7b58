/*
 * Models a cage with one hit point. When its Hp reaches zero, it plays a break sound and is
 * removed from GameData, and its explosion spawns a short-lived effect.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Context.Game3D
{
    public class Cage : Element
    {
        protected override string GetTextureName()
        {
            return "Cage";
        }

        protected override void SetFixedHp()
        {
            Hp = 1;
        }

        public override void DoDamage()
        {
            base.DoDamage();
            
            if (Hp == 0)
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.CageDestroy, true);
                // Removal uses GameData.RemoveBubbleAt with this cage's Id.
                Singleton<GameData>.Instance.RemoveBubbleAt(Id);
            }
        }

        protected override bool NeedFly()
        {
            return false;
        }

        protected override void PlayExplodeEffect()
        {
            GameObject go = GameObject.Instantiate(Utils.TaowaVFX, SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
            // The effect is spawned unrotated rather than copying the cage's rotation.
            go.transform.eulerAngles = Vector3.zero;
            go.transform.position = transform.position;
            GameObject.Destroy(go, 1f);
        }
    }
}
