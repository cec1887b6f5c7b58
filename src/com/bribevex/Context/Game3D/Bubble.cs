/*
 * Models a bubble that overlays another element with the same Id. Its elimination check and its
 * tap both pass through to the covered element, which is looked up in GameData. The bubble has one
 * hit point. When that reaches zero, it plays its pop sound and removes itself from GameData.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Context.Game3D
{
    public class Bubble : Element, ITapAble
    {
        protected override string GetTextureName()
        {
            return "Bubble";
        }


        public override bool CanEliminate()
        {
            // The bubble can be eliminated exactly when the element beneath it can.
            return Singleton<GameData>.Instance.GetElementAt(Id).CanEliminate();
        }

        protected override void SetFixedHp()
        {
            Hp = 1;
        }

        public void OnTap()
        {
            // Taps on a covered element that does not accept taps are ignored.
            if ((Singleton<GameData>.Instance.GetElementAt(Id) is ITapAble) 
                == false) {
                return;
            }

            ((ITapAble)Singleton<GameData>.Instance.GetElementAt(Id)).OnTap();
        }

        public override void DoDamage()
        {
            base.DoDamage();

            // Removal happens only when the base damage brings Hp to exactly zero.
            if (Hp == 0)
            {
                ManagerMediator.AudioManager.PlayAudio(AudioId.BubbleDestroy, true);
                Singleton<GameData>.Instance.RemoveBubbleAt(Id);
            }
        }

        protected override void PlayExplodeEffect()
        {
            GameObject go = GameObject.Instantiate(Utils.QipaoVFX, SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
            go.transform.eulerAngles = this.transform.eulerAngles;
            go.transform.position = transform.position;
            GameObject.Destroy(go, 1f);
        }

        protected override bool NeedFly()
        {
            return false;
        }
    }
}
