/*
 * Runs a combined-skill effect whose trigger collider gathers the elements it touches, then plays
 * the effect element by element and ends the turn. OnTriggerEnter2D fills elements for the three
 * sphere skills when CanHurt admits them. Effect starts DelayEffect, which fires a bolt at each
 * collected element and then hurts or marks it. For SphereBomb or SphereMissile it also spawns a
 * bomb or missile into spawnedPieces. DelayElementTrigger then hurts the marked bricks or triggers
 * the spawned pieces in turn. Destroy shows a rating effect, requests a data rebuild, sets the
 * state back to Normal and removes this object.
 */
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.Event;
using com.bribevex.SDK;
using com.bribevex.SDK.Http;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.Logger;
using com.bribevex.ManagerMediator;
using DG.Tweening;
using Wintellect.PowerCollections;
using Animation = UnityEngine.Animation;
using ManagerMediator = com.bribevex.ManagerMediator;

public class SkillCollider : MonoBehaviour {
	/// <summary>
	/// The combined skill this collider plays; nearly every method branches on it.
	/// </summary>
	public  SkillEffect        skill    = SkillEffect.None;
	/// <summary>
	/// None matches any colour; any other value lets only elements of that colour pass
	/// MatchedColor.
	/// </summary>
	public  ElementColor    Color = ElementColor.None;
	/// <summary>
	/// Elements recorded by OnTriggerEnter2D, in entry order, and later replayed by DelayEffect and
	/// DelayElementTrigger.
	/// </summary>
	private List<Element> elements = new List<Element>();
	/// <summary>
	/// Bombs or missiles created inside DelayEffect, which DelayElementTrigger later triggers one
	/// at a time.
	/// </summary>
	private List<Element> spawnedPieces = new List<Element>();
	private Animation    animation;

	private void Start() {
		Debug.Log("SkillCollider Start skill = "+skill);
		animation = GetComponentInChildren<Animation>();
	}

	public bool MatchedColor(Element src) {
		return Color == ElementColor.None || src.Color == Color;
	}
	/// <summary>
	/// A brick of a matching colour always qualifies. For skills other than the three sphere ones,
	/// any element except a Bubble, Cage or NotExist also qualifies. For sphere skills only
	/// matching bricks do. For example, SphereBomb with Color Red admits a red Brick and rejects a
	/// blue Brick and every non-brick.
	/// </summary>
	public bool CanHurt(Element element) {
		
		if (element is Brick && MatchedColor(element))
		{
			return true;
		}
		if(skill!=SkillEffect.Sphere &&skill != SkillEffect.SphereBomb && skill != SkillEffect.SphereMissile && !(element is Bubble) && !(element is Cage) && !(element is NotExist))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only Normal-status elements that pass CanHurt are kept. Only Sphere, SphereBomb and
	/// SphereMissile record them; other skills ignore contacts here.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D other) {
	
		var element = other.GetComponent<Element>();
		
		if (element != null && element.Status == ElementStatus.Normal && CanHurt(element)) {
			switch (skill) {
				case SkillEffect.Sphere:
					elements.Add(element);
					break ;
				case SkillEffect.SphereBomb:
				case SkillEffect.SphereMissile:
					elements.Add(element);
					break;
			}
		}
	}

	private void Effect() {
		// Starting by name runs DelayEffect as a coroutine on this component, so disabling or
		// destroying this object ends it.
		StartCoroutine("DelayEffect");
	}

	private IEnumerator DelayEffect() {
		// Handles non-null elements one after another with a 0.1 second gap so the bolts fire in
		// sequence. With nothing collected it goes straight to Destroy.
		if (elements.Count > 0) {
			for (int i = 0; i < elements.Count; i++) {
				if (elements[i] != null) {
					Element element = elements[i];
					// The bolt loads through a callback, so its tween and the hit can finish after
					// the loop has moved on. Each closure captures the element from its own
					// iteration.
					RInstancePrefabLoader.Load("Prefabs/Effects/prefab/shandian.prefab", true,
						SingletonMonoBehaviour<GameController>.Instance.EffectsLayer,(ok,go)=>
						{
						    if (ok) {
						        GameObject bolt = (GameObject) go;
						        bolt.transform.position = transform.position;
						        bolt.transform.parent = transform;
						        bolt.transform.LookAt(element.transform.position);
						        // The offset 3 is set before the added component's Start runs, so
						        // that Start applies it.
						        bolt.AddComponent<RendererSortingLayerSetting>().SortingOrder = 3;
						        ParticleSystemRenderer renderer= bolt.transform.Find("shandian").GetComponent<ParticleSystemRenderer>();
						        // Length scale starts at 0 and is tweened over 0.5 seconds to
						        // minus the distance to the target, so the bolt grows toward the
						        // element. For example, a target 4 units away ends at -4.
						        renderer.lengthScale = 0;
						        DOTween.To(
							        () => { return bolt.transform.Find("shandian").GetComponent<ParticleSystemRenderer>().lengthScale; },
							        x => { bolt.transform.Find("shandian").GetComponent<ParticleSystemRenderer>().lengthScale = x; },
							        (element.transform.position - bolt.transform.position).magnitude*-1, 0.5f
						        ).OnComplete(() => {
							        RInstancePrefabLoader.Load("Prefabs/Effects/prefab/vfx_xinxin_mingzhong.prefab", true,
								        SingletonMonoBehaviour<GameController>.Instance.EffectsLayer,(ok1,go1)=>
									        {
										        if (ok1)
											        {
												        GameObject hit = (GameObject) go1;
												        hit.transform.position = element.transform.position;
												        Destroy(hit,1);
											        }
									        });
							        // A plain Sphere only punches and re-sorts uncaged elements
							        // here; it deals its damage later, in DelayElementTrigger.
							        if (skill == SkillEffect.Sphere) {
								        if (!element.HaveCage()) {
									        element.transform.DOPunchRotation(new Vector3(0, 0, -30), 10, 5, 1);
									        element.gameObject.AddComponent<RendererSortingLayerSetting>()
										        .SortingOrder = 5;
								        }
							        }else if (skill == SkillEffect.SphereBomb || skill == SkillEffect.SphereMissile) {
								        // A caged element is hurt but no piece is spawned, and the
								        // bolt is destroyed early.
								        if (element.HaveCage()) {
									        GameData.Instance.HurtElements(
										        new Set<Element>() {
											        GameData.Instance.elements[element.Id]
										        }
										        , gameObject);
									        Destroy(bolt);
									        return;
								        }

								        // The hurt call uses the entry stored in GameData under
								        // the element's Id.
								        GameData.Instance.HurtElements(
									        new Set<Element>() {
										        GameData.Instance.elements[element.Id]
									        }
									        , gameObject);

								        Element spawned = null;
								        if (skill == SkillEffect.SphereBomb)
								        {
									        // The new bomb or missile reuses the hurt element's Id
									        // and position.
									        spawned = ElementFactory.CreateBomb(element.Id, element.transform.position,
										        SingletonMonoBehaviour<GameController>.Instance.root, false);
								        }else
								        {
									        spawned = ElementFactory.CreateRandomMissile(element.Id, element.transform.position,
										        SingletonMonoBehaviour<GameController>.Instance.root, false);
								        }
								        spawned.Group = new Group();
								        spawned.gameObject.AddComponent<RendererSortingLayerSetting>()
									        .SortingOrder = 5;
								        // Scales up to 1.8 times the brick size in 0.06 seconds,
								        // then after 0.18 seconds shrinks back over 0.12 seconds,
								        // a quick pop.
								        spawned.transform.DOScale(Utils.BrickScale* 1.8f, 0.06f);
								        spawned.transform.DOScale(Utils.BrickScale, 0.12f).SetDelay(0.18f);
								        spawnedPieces.Add(spawned);
							        }
						        });
						    }
						});

					yield return new WaitForSeconds(0.1f);
				}
			}

			Debug.Log("Sphere end");

			// The wait matches the 0.5 second bolt tween before the closing effect plays.
			yield return new WaitForSeconds(0.5f);
			var obj         = GameObject.Instantiate(Utils.Mofang_jieshuVFX,SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
			obj.transform.position = transform.position;
			Destroy(obj,1f);

			// Both branches start the GameController's element-trigger coroutine; the bomb and
			// missile branch first switches the state to FlashMoment.
			if (skill == SkillEffect.Sphere) {
				// 普通Sphere，没有触发元素的消除的。全部单个Element消除
				SingletonMonoBehaviour<GameController>.Instance.StartCoroutine(
					SingletonMonoBehaviour<GameController>.Instance.DelayElementTrigger(skill));
			} else if (skill == SkillEffect.SphereBomb || skill == SkillEffect.SphereMissile) {
				SingletonMonoBehaviour<GameController>.Instance.ChangeGameState(GameStates.FlashMoment, true);

				SingletonMonoBehaviour<GameController>.Instance.StartCoroutine(
					SingletonMonoBehaviour<GameController>.Instance.DelayElementTrigger(skill));
			}

			// 销毁 Sphere 上 prefab的子物体 gameobject
			for (int i = 0; i < transform.childCount; i++) {
				// Removes every child, including bolts parented here. Destroy is deferred, so
				// childCount and the indices stay valid during the loop.
				Destroy(transform.GetChild(i).gameObject);
			}

			yield return new WaitForSeconds(0.5f);
			// Waits for DelayElementTrigger to finish, including its half-second gaps between
			// spawned pieces, before the final Destroy.
			yield return DelayElementTrigger();
			yield return new WaitForSeconds(0.5f);
		}
		// Also reached when nothing was collected, so an empty sphere still ends the turn.
		Destroy();
	}

	/// <summary>
	/// Picks the rating effect and sound by skill; Sphere and the single skills get none. Every
	/// path then fires Game3D_ReBuild_Data, sets the state to Normal and destroys this object, so
	/// this runs last.
	/// </summary>
	public void Destroy() {

		if (skill == SkillEffect.DoubleSphere) {
			var obj        = GameObject.Instantiate(Utils.AsomeVFX,SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
			obj.transform.eulerAngles = transform.eulerAngles;
			// The rating effect sits at the world origin but takes this collider's rotation.
			obj.transform.position    = Vector3.zero;
			Destroy(obj, 1f);
			ManagerMediator.AudioManager.PlayAudio(AudioId.Awsome, false);
		} else if (skill == SkillEffect.SphereBomb || skill == SkillEffect.SphereMissile) {
			var obj        = GameObject.Instantiate(Utils.AmazingVFX,SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
			obj.transform.eulerAngles = transform.eulerAngles;
			obj.transform.position = Vector3.zero;
			Destroy(obj, 1f);
			ManagerMediator.AudioManager.PlayAudio(AudioId.Amazing, false);
		} else if (skill == SkillEffect.DoubleBomb || skill == SkillEffect.BombMissile) {
			if (skill == SkillEffect.DoubleBomb) {
				// Of these two skills, only DoubleBomb shakes the main camera.
				Camera.main.transform.DOShakePosition(1f, 0.5f, 10, 90f);
			}
			var obj        = GameObject.Instantiate(Utils.LovelyVFX,SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
			obj.transform.eulerAngles = transform.eulerAngles;
			obj.transform.position = Vector3.zero;
			Destroy(obj, 1f);
			ManagerMediator.AudioManager.PlayAudio(AudioId.Lovely, false);
		} else if (skill == SkillEffect.DoubleMissile) {
			var obj        = GameObject.Instantiate(Utils.NiceVFX,SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
			obj.transform.eulerAngles = transform.eulerAngles;
			obj.transform.position = Vector3.zero;
			Destroy(obj, 1f);
			ManagerMediator.AudioManager.PlayAudio(AudioId.Nice, false);
		}

		Singleton<EventRouterSingle>.Instance.Trigger(EventName.Game3D_ReBuild_Data, null);
		SingletonMonoBehaviour<GameController>.Instance.ChangeGameState(GameStates.Normal, false);
		Destroy(gameObject);
	}

	/// <summary>
	/// Sphere hurts each collected non-null Brick at once, with no waits. SphereBomb and
	/// SphereMissile trigger each surviving spawned piece with 0.5 seconds between them. Other
	/// skills yield nothing.
	/// </summary>
	public IEnumerator DelayElementTrigger() {
		if (skill == SkillEffect.Sphere) {
			if (elements.Count > 0) {
				for (int i = 0; i < elements.Count; i++) {
					if (elements[i] != null && elements[i] is Brick) {
						GameData.Instance.HurtElements(
							new Set<Element>() {
								elements[i]
							}
							, gameObject);
						
					}
				}
			}
		} else if (skill == SkillEffect.SphereBomb || skill == SkillEffect.SphereMissile) {
			if (spawnedPieces.Count > 0) {
				for (int i = 0; i < spawnedPieces.Count; i++) {
					if (spawnedPieces[i] != null) {
						spawnedPieces[i].DelayTrigger();
						yield return new WaitForSeconds(0.5f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Plays the skill's sound. Only Bomb, MissileHorizontal and MissileVertical pass true as the
	/// second argument, and skills not listed stay silent.
	/// </summary>
	public void AudioPlay(){
		switch (skill) {
			case SkillEffect.DoubleSphere:
				ManagerMediator.AudioManager.PlayAudio(AudioId.DoubleSphere, false); break;
			case SkillEffect.SphereBomb:
				ManagerMediator.AudioManager.PlayAudio(AudioId.SphereBomb, false); break;
			case SkillEffect.SphereMissile:
				ManagerMediator.AudioManager.PlayAudio(AudioId.SphereMissile, false); break;
			case SkillEffect.DoubleBomb:
				ManagerMediator.AudioManager.PlayAudio(AudioId.DoubleBomb, false); break;
			case SkillEffect.BombMissile:
				ManagerMediator.AudioManager.PlayAudio(AudioId.BombMissile, false); break;
			case SkillEffect.DoubleMissile:
				ManagerMediator.AudioManager.PlayAudio(AudioId.DoubleMissile, false); break;
			case SkillEffect.Sphere:
				ManagerMediator.AudioManager.PlayAudio(AudioId.Sphere, false); break;
			case SkillEffect.Bomb:
				ManagerMediator.AudioManager.PlayAudio(AudioId.Bomb, true); break;
			case SkillEffect.MissileHorizontal:
				ManagerMediator.AudioManager.PlayAudio(AudioId.MissileHorizontal, true); break;
			case SkillEffect.MissileVertical:
				ManagerMediator.AudioManager.PlayAudio(AudioId.MissileVertical, true); break;
			default:
				break;
		}
	}
}
