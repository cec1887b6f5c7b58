/*
 * Models a crayon box holding four colored crayons. Each hit removes one crayon, either the one
 * matching the tapped color or a random one if no color was tapped. Only when the last crayon is
 * gone does base damage run.
 */
using System;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Http;
using UnityEngine;

namespace com.bribevex.Context.Game3D
{
    public class ColorCrayon : FallableElement
    {
        private Transform crayonsTransform;
        /// <summary>
        /// Counts the crayons left, starting at 4 to match the child objects named "1" to "4" in
        /// the crayon prefab.
        /// </summary>
        private int crayonNum = 4;
        private ColorCrayon()
        {
            Size = 4;
        }

        protected override string GetTextureName()
        {
            // Once Hp drops to zero, the texture switches to "Image_Libi".
            if (Hp > 0)
            {
                return "ColorCrayon";
            }
            else
            {
                return "Image_Libi";
            }
        }

        protected override void AfterInit()
        {
            base.AfterInit();
            SetCrayons();

        }

        public void SetCrayons()
        {
            // Instantiates the crayon set under the element's "Element" child.
            var go = GameObject.Instantiate(Utils.ColorCrayon);
            this.crayonsTransform = go.transform;
            this.crayonsTransform.parent = this.transform.Find("Element");

            for (var i = 1; i <= this.crayonNum; i++)
            {
                // Each crayon gets an independent random color, so two crayons can share a color.
                var color = Singleton<GameData>.Instance.RandomColor();
                var crayon = this.crayonsTransform.Find(i + "");
                var colorName = Enum.GetName(typeof(ElementColor), color);
                // Renames the child to its color name so DoDamage can find it by color. With
                // duplicate colors, Find returns the first match.
                crayon.gameObject.name = colorName;
                crayon.GetComponent<SpriteRenderer>().SetSpriteRenderer(string.Format("Crayon_{0}", colorName));
                
            }
        }

        protected override void SetFixedHp()
        {
            Hp = 1;
        }

        public override void DoDamage()
        {
            Transform crayonChild;

            // When no tap color is known, a random remaining crayon is removed.
            if (SingletonMonoBehaviour<GameController>.Instance.tapElementColor == ElementColor.Unknow)
            { 
                var index = UnityEngine.Random.Range(0, this.crayonsTransform.childCount);
                crayonChild = this.crayonsTransform.GetChild(index);
            }
            else
            {
                var colorName = Enum.GetName(typeof(ElementColor), SingletonMonoBehaviour<GameController>.Instance.tapElementColor);
                crayonChild = this.crayonsTransform.Find(colorName);
            }

            // A null result, such as no crayon of the tapped color, leaves the count unchanged and
            // plays no sound.
            if (crayonChild != null)
            {
                this.crayonNum--;
                ManagerMediator.AudioManager.PlayAudio(AudioId.ColorCrayonHurt, true);
                GameObjectHelper.Destroy(crayonChild.gameObject);
                ResetTextureEffect();
            }

            // Base damage, and with it Hp loss, happens only once all crayons are gone.
            if (crayonNum == 0)
            {
                base.DoDamage();
                ManagerMediator.AudioManager.PlayAudio(AudioId.ColorCrayonDestroy, true);
            }
        }
    }
}
