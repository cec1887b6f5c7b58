/*
 * Models a chicken that is collected when it reaches the bottom row, rather than being destroyed
 * by damage.
 */
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Event;
using com.bribevex.SDK;
using UnityEngine;

namespace com.bribevex.Context.Game3D
{
    public class Chicken : FallableElement
    {
        public Chicken()
        {
            // Sets Size to 4 for this element.
            Size = 4;
        }

        protected override void SetFixedHp()
        {
            Hp = -1;
        }

        protected override string GetTextureName()
        {
            return "Chicken";
        }

        protected override IEnumerator Delay()
        {
            yield return base.Delay();

            Vector2 coord = Singleton<GameData>.Instance.IdToCoord(Id);
            // Once the base delay has finished, a chicken in row 0 is counted toward its target
            // and flown there. When the flight ends, it is removed from GameData and destroyed,
            // the board is told to rebuild, and the UpdateTarget flag is cleared.
            if (coord.y == 0)
            {
                int targetId = Utils.GetTargetIdByTypeAndColor((int)this.GetElementType(), (int)Color);
                Singleton<GameData>.Instance.UpdateTarget(targetId);

                ManagerMediator.AudioManager.PlayAudio(AudioId.ChickenDestroy, true);
                TryFlyToTarget(()=> {
                    Singleton<GameData>.Instance.RemoveElementById(Id);
                    GameObjectHelper.Destroy(this.gameObject);
                    Singleton<EventRouterSingle>.Instance.Trigger(EventName.Game3D_ReBuild_Data);
                    Status &= ~ElementStatus.UpdateTarget;
                });
            }
        }
    }
}
