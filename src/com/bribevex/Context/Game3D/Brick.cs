/*
 * Defines the tappable brick, the main matchable piece, and takes it from grouping through
 * elimination to its combined effect. Same-colored, uncaged bricks form a group. Once a group is
 * filled, its size sets the brick's shape, and the shape sets the texture. Tapping a basic brick
 * eliminates its group at once. Tapping a shaped brick first combines the group into this brick,
 * then spawns a bomb, missile or sphere effect in its place. During elimination, neighbors that
 * this brick can hurt are collected into the shared hurt set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.bribevex.Common;
using com.bribevex.Context.Event;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.SDK;
using com.bribevex.SDK.Http;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

namespace com.bribevex.Context.Game3D
{
    public class Brick : FallableElement, ITapAble ,IHurtAble
    {
        public BrickShape Shape;

        protected override void SetupCollider2D()
        {
            base.SetupCollider2D();
            var boxCollider2D = GetComponent<BoxCollider2D>();
            // Shifts the 2D hit box 0.05 units downward after the base setup has added the
            // collider.
            boxCollider2D.offset = Vector2.down * 0.05f;
        }

        public override void SetUpColor(ElementColor elementColor)
        {
            // A brick with a random or unknown color is given a concrete color from GameData, so
            // every texture lookup has a real color name.
            if (elementColor == ElementColor.Random || elementColor == ElementColor.Unknow)
            {
                Color = Singleton<GameData>.Instance.RandomColor();
            }
            else
            {
                base.SetUpColor(elementColor);
            }
        }

        protected override string GetTextureName()
        {
            string colorName = Enum.GetName(typeof(ElementColor), Color);
            string shapeName = Enum.GetName(typeof(BrickShape), Shape);
            // For example, a bomb brick resolves to "Brick_<color>_Bomb".
            return string.Format("Brick_{0}_{1}", colorName, shapeName);
        }

        public void ResetShape(BrickShape brickShape)
        {
            Shape = brickShape;
            // The texture must be reloaded because its name is built from Shape.
            ResetTexture();
        }

        public override bool CanEliminate()
        {
            // A lone brick cannot be eliminated; it takes a group of at least two.
            if (Group.Count() < 2)
            {
                return false;
            }

            return true;
        }

        public void OnTap()
        {
            if (Shape != BrickShape.Basic)
            {
                // Adds the Combining flag without clearing other status bits. The rest of this
                // branch runs in the callback that CombineTo invokes.
                Status |= ElementStatus.Combining;
                Group.CombineTo(this, () =>
                {
                    // Falls back to the effects layer for any shape the switch does not handle.
                    // That layer also becomes the parent of the flash effect below.
                    Transform effectTrans = SingletonMonoBehaviour<GameController>.Instance.EffectsLayer;
                    switch (Shape)
                    {
                        case BrickShape.Bomb:
                            effectTrans = ElementFactory.CreateBomb(this.Id, transform.position, transform.parent.parent).transform;
                            // Pop animation: the effect grows to 1.8 times brick scale in 0.06 s,
                            // then shrinks back to brick scale over 0.12 s, starting at 0.18 s.
                            effectTrans.DOScale(Utils.BrickScale * 1.8f, 0.06f);
                            effectTrans.DOScale(Utils.BrickScale, 0.12f).SetDelay(0.18f);
                            break;
                        case BrickShape.Missile:
                            // On level 2, while GuideInfo is set, the missile is always
                            // horizontal; otherwise a random missile is created.
                            if (Singleton<IdiomModel>.Instance.CurLevel == 2 && Singleton<IdiomModel>.Instance.GuideInfo != null)
                            {
                                effectTrans = ElementFactory.CreateHorizonMissile(this.Id, transform.position, transform.parent.parent).transform;
                            }
                            else
                            {
                                effectTrans = ElementFactory.CreateRandomMissile(this.Id, transform.position, transform.parent.parent).transform;
                            }
                            effectTrans.DOScale(Utils.BrickScale * 1.8f, 0.06f);
                            effectTrans.DOScale(Utils.BrickScale, 0.12f).SetDelay(0.18f);
                            break;
                        case BrickShape.Sphere:
                            effectTrans = ElementFactory.CreateSphere(this.Id, Color, transform.position, transform.parent.parent).transform;
                            effectTrans.DOScale(Utils.BrickScale * 1.8f, 0.06f);
                            effectTrans.DOScale(Utils.BrickScale, 0.12f).SetDelay(0.18f);
                            break;
                    }

                    ManagerMediator.AudioManager.PlayAudio(AudioId.Combine);
                    // Reports the combine and the resulting shape as the payload for mission
                    // tracking.
                    Singleton<EventRouterSingle>.Instance.Trigger(EventName.Game_Idiom_Normal_Mission_FinishEvent, new ArrayList()
                    {
                        MissionType.CombineBrick,
                        Shape
                    });

                    // The group is eliminated only after the effect element exists. The combine
                    // flash is then parented to that effect.
                    Group.Eliminate();
                    GameObject go = GameObject.Instantiate(Utils.DaoDanHCVFX, effectTrans);

                    go.transform.eulerAngles = this.transform.eulerAngles;
                    go.transform.position = transform.position;
                    GameObject.Destroy(go, 1f);
                    
                });
            }
            else
            {
                // A basic brick skips combining and removes its group straight away.
                Group.Eliminate();
                ManagerMediator.AudioManager.PlayAudio(AudioId.BrickDestroy);
            }

        }

        protected override bool NeedFly()
        {
            // Only basic bricks fly to a collection target; shaped bricks turn into effects
            // instead.
            return Shape == BrickShape.Basic;
        }

        protected override IEnumerator FlyToTarget(int targetId, Action callback)
        {
            this.Id = -1;
            SetSortLayerOrder(10);
            transform.localScale = Vector3.one * Utils.BrickScale * 0.9f;
            Vector3 targetPos = Utils.GetFlyPositionByTargetId(targetId);
            Vector3 pos = transform.position;
            // Moves the brick to the target's depth before the path is built.
            transform.position = new Vector3(pos.x, pos.y, targetPos.z);

            // The first waypoint leans 0.35 units toward the screen center and drops 2 units. For
            // example, a brick at x = 1.2 passes through x = 0.85.
            var factor = 1;
            if (transform.position.x > 0)
            {
                factor = -1;
            }

            var waypoints = new Vector3[]
            {
                new Vector3(transform.position.x + 0.35f * factor, transform.position.y - 2f),
                targetPos
            };

            Sequence sequence = DOTween.Sequence();
            sequence.Append(transform.DOPath(waypoints, 1.5f, PathType.CatmullRom, PathMode.Full3D, 10));
            
            // The shrink to 0.7 scale and the fade to half alpha both start at 0.5 s and last 1 s,
            // so they end with the 1.5 s path.
            sequence.Insert(0.5f, transform.DOScale(Utils.BrickScale * 0.7f, 1f));
            sequence.Insert(0.5f, GetComponentInChildren<SpriteRenderer>().DOFade(.5f, 1f));
            
            yield return sequence.WaitForCompletion();

            // After the flight, the target counter is updated, then the callback runs, and only
            // then is the brick destroyed.
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.UpdateTargetIdNum.Dispatch(targetId);
            callback();
            GameObjectHelper.Destroy(this.gameObject);
        }

        public override void BeforeEliminate(Wintellect.PowerCollections.Set<Element> hurtList)
        {
            base.BeforeEliminate(hurtList);

            Element element = null;

            // Checks the neighbor in every relative position. Because hurtList is a set, a
            // neighbor reached from several bricks is added once.
            foreach (RelativePosition pos in Enum.GetValues(typeof(RelativePosition))) 
            {
                element = GetRelativeElement(pos);

                if (element != null)
                {
                    if (CanHurt(element))
                    {
                        hurtList.Add(element);
                    }
                }
            }
        }

        /// <summary>
        /// Three rules decide damage. Boxes, balloons and dog toys are hurt only when their color
        /// matches this brick. The listed obstacle types are hurt regardless of color. Other bricks
        /// are hurt only when caged.
        /// </summary>
        public bool CanHurt(Element element)
        {
            // Check the same color
            if (element is Box || element is Balloon || element is DogToy)
            {
                if (Element.MatchedColor(element, this))
                {
                    return true;
                }
            }
            
            if (element is WashingMachine || element is Bulb || element is PoolTable || element is ColorCrayon ||
                element is MagicBox || element is Doll || element is SugerBowl || element is Mussel || element is LampBelt ||
                element is Jelly)
            {
                return true;
            }

            if (element is Brick)
            {
                if (element.HaveCage())
                {
                    return true;
                }
            }
            
            return false;
        }

        protected override void PlayExplodeEffect()
        {
            // Shaped bricks show no destroy burst here; their visual comes from the combine in
            // OnTap.
            if (Shape != BrickShape.Basic)
            {
                return;
            }

            // The destroy prefab is picked by the brick's color value used as an index.
            GameObject go = GameObject.Instantiate(Utils.DestroyPrefab[(int)Color], SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
            go.transform.eulerAngles = this.transform.eulerAngles;
            go.transform.position = transform.position;
            GameObject.Destroy(go, 1f);
        }

        public override bool GroupCompatibleWith(Element other)
        {
            base.GroupCompatibleWith(other);
            // The result comes only from this expression: both elements must be same-colored
            // bricks, and neither may be caged.
            return other is Brick && Color == other.Color && (!HaveCage()) && (!other.HaveCage());
        }

        public override void AfterGroupFullFill()
        {
            base.AfterGroupFullFill();
            // The shape is set by group size. With 9 or more bricks it becomes a sphere, with 7–8
            // a bomb, with 5–6 a missile, and with fewer it stays basic. A group of 6, for
            // example, yields a missile.
            if (Group.Count() >= 9)
            {
                ResetShape(BrickShape.Sphere);
            }
            else if (Group.Count() >= 7)
            {
                ResetShape(BrickShape.Bomb);
            }
            else if (Group.Count() >= 5)
            {
                ResetShape(BrickShape.Missile);
            }
            else
            {
                ResetShape(BrickShape.Basic);
            }
        }

        public override void DoDamage()
        {
            base.DoDamage();
        }
    }
}
