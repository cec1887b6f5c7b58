using com.bribevex.Common;
using com.bribevex.Context.Game3D;
using Wintellect.PowerCollections;

/// <summary>
/// A special piece (bomb, horizontal or vertical missile, colour ball): a tap fires its skill,
/// together with the specials next to it, and so does any hit it takes.
/// </summary>
public class ExplodeAbleElement : Brick, ITapAble
{
    protected override string GetTextureName()
    {
        switch (GetElementType())
        {
            case ElementType.Sphere:
                return "Sphere_" + GetColorName();
            case ElementType.Bomb:
                return "Bomb";
            case ElementType.MissileHorizon:
                return "Missile_Horizon";
            default:
                return "Missile_Vertical";
        }
    }

    /// <summary>
    /// Bombs and missiles have no colour (Unknow), so a colour ball never strikes them; a colour
    /// ball keeps its own.
    /// </summary>
    public override void SetUpColor(ElementColor elementColor)
    {
        if (GetElementType() == ElementType.Sphere)
        {
            base.SetUpColor(elementColor);
        }
        else
        {
            Color = ElementColor.Unknow;
        }
    }

    /// <summary>
    /// A colourless piece has no shatter effect: its skill is its effect.
    /// </summary>
    protected override void PlayExplodeEffect()
    {
        if (Color != ElementColor.Unknow)
        {
            base.PlayExplodeEffect();
        }
    }

    public override bool CanEliminate()
    {
        return true;
    }

    /// <summary>
    /// Specials group only with specials (for the combined skills); a cage keeps them apart.
    /// </summary>
    public override bool GroupCompatibleWith(Element other)
    {
        return other is ExplodeAbleElement && !HaveCage() && !other.HaveCage();
    }

    /// <summary>
    /// Clearing a special hurts only itself: its skill, not the brick rule, hits its neighbours.
    /// </summary>
    public override void BeforeEliminate(Set<Element> hurtList)
    {
        hurtList.Add(this);
    }

    public new void OnTap()
    {
        GameController controller = SingletonMonoBehaviour<GameController>.Instance;
        controller.StartCoroutine(controller.SkillTrigger(Id));
    }
}
