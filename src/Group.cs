using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Game3D;
using DG.Tweening;
using UnityEngine;
using Wintellect.PowerCollections;

/// <summary>
/// Connected pieces that clear together: same-colour bricks, or adjacent special pieces whose
/// skills combine.
/// </summary>
public class Group
{
    private const float CombineTime = 0.2f;

    public List<Element> Members { get; } = new List<Element>();

    public void Add(Element element)
    {
        Members.Add(element);
    }

    public int Count()
    {
        return Members.Count;
    }

    /// <summary>
    /// Draws every member onto target, then calls afterCombine; the members are Combining until
    /// they are cleared.
    /// </summary>
    public void CombineTo(Element target, AfterCombine afterCombine)
    {
        foreach (Element member in Members)
        {
            member.Status |= ElementStatus.Combining;
            if (member != target)
            {
                member.transform.DOMove(target.transform.position, CombineTime);
            }
        }
        SingletonMonoBehaviour<GameController>.Instance.StartCoroutine(AfterCombineTime(afterCombine));
    }

    private IEnumerator AfterCombineTime(AfterCombine afterCombine)
    {
        yield return new WaitForSeconds(CombineTime);
        afterCombine();
    }

    /// <summary>
    /// Clears the group: every member and what its BeforeEliminate adds is hurt once (special
    /// members go without firing again). Members that a cover shielded stay in their cells. A
    /// group of bricks then lets the board fall and refill; a special group leaves that to its
    /// skill.
    /// </summary>
    public void Eliminate()
    {
        bool special = false;
        Set<Element> hurtList = new Set<Element>();
        foreach (Element member in Members)
        {
            member.Status |= ElementStatus.Combining;
            special |= member is ExplodeAbleElement;
            member.BeforeEliminate(hurtList);
        }
        GameData.Instance.HurtElements(hurtList, null);
        foreach (Element member in Members)
        {
            if (GameData.Instance.GetElementAt(member.Id) == member)
            {
                member.Status &= ~ElementStatus.Combining;
                member.transform.position = GameData.Instance.GetPosition(member);
            }
        }
        if (!special)
        {
            GameData.Instance.ReBuildData();
        }
    }

    /// <summary>
    /// The skill of the group's T pieces and its colour: [SkillEffect index, ElementColor]. Two
    /// kinds together give their combination (a colour ball first, then a bomb); the colour is
    /// the ball's when one ball takes part, else None (every colour).
    /// </summary>
    public int[] GetExplodeEffect<T>() where T : Element
    {
        int spheres = 0, bombs = 0, missiles = 0;
        ElementColor color = ElementColor.None;
        SkillEffect missile = SkillEffect.MissileHorizontal;
        foreach (Element member in Members)
        {
            if (!(member is T))
            {
                continue;
            }
            switch (member.GetElementType())
            {
                case ElementType.Sphere:
                    spheres++;
                    color = member.Color;
                    break;
                case ElementType.Bomb:
                    bombs++;
                    break;
                case ElementType.MissileHorizon:
                    missiles++;
                    missile = SkillEffect.MissileHorizontal;
                    break;
                case ElementType.MissileVertical:
                    missiles++;
                    missile = SkillEffect.MissileVertical;
                    break;
            }
        }
        SkillEffect effect;
        if (spheres >= 2) effect = SkillEffect.DoubleSphere;
        else if (spheres == 1 && bombs > 0) effect = SkillEffect.SphereBomb;
        else if (spheres == 1 && missiles > 0) effect = SkillEffect.SphereMissile;
        else if (bombs >= 2) effect = SkillEffect.DoubleBomb;
        else if (bombs == 1 && missiles > 0) effect = SkillEffect.BombMissile;
        else if (missiles >= 2) effect = SkillEffect.DoubleMissile;
        else if (spheres == 1) effect = SkillEffect.Sphere;
        else if (bombs == 1) effect = SkillEffect.Bomb;
        else effect = missile;
        if (spheres != 1)
        {
            color = ElementColor.None;
        }
        return new[] { (int)effect, (int)color };
    }
}
