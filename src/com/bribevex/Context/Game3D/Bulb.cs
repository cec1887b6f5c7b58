/*
 * Models a bulb that loses brightness with each hit. Its texture is chosen by its remaining Hp.
 * Each hit plays either a lit-up effect or a shatter effect, plus a flash.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Context.Game3D
{
    public class Bulb : FallableElement
    {
        protected override string GetTextureName()
        {
            // The sprite tracks Hp, so a bulb with 2 Hp uses "Bulb_2".
            return string.Format("Bulb_{0}", Hp);
        }

        public override void DoDamage()
        {
            base.DoDamage();

            // While Hp remains, it plays a lit-up effect and sound, then reloads the texture for
            // the new Hp.
            if (Hp > 0)
            {
                GameObject go = GameObject.Instantiate(Utils.Deng_dianliangVFX, SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
                go.transform.eulerAngles = this.transform.eulerAngles;
                go.transform.position = transform.position;
                GameObject.Destroy(go, 1f);
                ManagerMediator.AudioManager.PlayAudio(AudioId.BulbHurt, true);
                ResetTexture();
            }
            else if (Hp == 0)
            {
                GameObject go = GameObject.Instantiate(Utils.Dengpao_suiVFX,SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
                go.transform.eulerAngles = this.transform.eulerAngles;
                go.transform.position = transform.position;
                GameObject.Destroy(go, 1f);
                ManagerMediator.AudioManager.PlayAudio(AudioId.BulbDestroy, true);
            }
            
            // The hit flash plays after every hit, whichever branch ran.
            ResetTextureEffect();
        }

        protected override bool NeedFly()
        {
            return false;
        }
    }
}
