using System.Collections;
using com.bribevex.Common;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game3D;
using com.bribevex.SDK;
using DG.Tweening;
using UnityEngine;
using Wintellect.PowerCollections;
using Action = System.Action;

/// <summary>
/// A piece of the Game3D board: its kind, colour, hit points and cell (Id), and the steps that
/// the kinds override (texture, damage, grouping, the flight to the goal counter).
/// </summary>
public class Element : MonoBehaviour
{
    public int Id { get; set; }
    /// <summary>
    /// Hits left; -1 never breaks.
    /// </summary>
    public int Hp { get; set; }
    /// <summary>
    /// Cells covered: 1, or 4 for a 2x2 piece anchored at its bottom-left cell.
    /// </summary>
    public int Size { get; set; } = 1;
    public ElementColor Color { get; set; }
    public ElementStatus Status { get; set; }
    public Group Group { get; set; }
    public bool guideElement;

    private ElementType type;
    private int dataHp;
    private SkillCollider lastSkill;

    /// <summary>
    /// Cells along each side of the piece.
    /// </summary>
    public int Side
    {
        get { return Mathf.RoundToInt(Mathf.Sqrt(Size)); }
    }

    /// <summary>
    /// Sets the piece up for its cell: colour, hit points (hp from the stage, 0 = the kind's
    /// default), collider, sprite size, texture and guide look.
    /// </summary>
    public void Init(int id, ElementType elementType, ElementColor elementColor, int hp)
    {
        Id = id;
        type = elementType;
        dataHp = hp;
        SetUpColor(elementColor);
        SetFixedHp();
        SetupCollider2D();
        transform.GetChild(0).localScale = Vector3.one * Side;
        AfterInit();
        InitGuide();
    }

    public ElementType GetElementType()
    {
        return type;
    }

    protected virtual string GetTextureName()
    {
        return type.ToString();
    }

    /// <summary>
    /// Whether a tap clears this piece; plain pieces only shake.
    /// </summary>
    public virtual bool CanEliminate()
    {
        return false;
    }

    protected virtual void SetFixedHp()
    {
        Hp = dataHp != 0 ? dataHp : 1;
    }

    /// <summary>
    /// One hit; a piece with Hp -1 is never worn down.
    /// </summary>
    public virtual void DoDamage()
    {
        if (Hp > 0)
        {
            Hp--;
        }
    }

    protected virtual void PlayExplodeEffect()
    {
        PlayEffect(Utils.DainjixiaoguoVFX);
    }

    protected virtual bool NeedFly()
    {
        return true;
    }

    /// <summary>
    /// Flies to the goal counter in one second, then counts there and calls back.
    /// </summary>
    protected virtual IEnumerator FlyToTarget(int targetId, Action callback)
    {
        SetSortLayerOrder(10);
        transform.DOMove(Utils.GetFlyPositionByTargetId(targetId), 1f);
        yield return new WaitForSeconds(1f);
        Singleton<IdiomSignalManager>.Instance.ViewSignalManager.UpdateTargetIdNum.Dispatch(targetId);
        callback();
    }

    /// <summary>
    /// A tap and hit area a little smaller than the cells the piece covers.
    /// </summary>
    protected virtual void SetupCollider2D()
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = Vector2.one * (Side - 0.1f) * Utils.CellSize;
    }

    public virtual void SetUpColor(ElementColor elementColor)
    {
        Color = elementColor;
    }

    /// <summary>
    /// Adds what clearing this piece hurts; by default the piece itself.
    /// </summary>
    public virtual void BeforeEliminate(Set<Element> hurtList)
    {
        hurtList.Add(this);
    }

    /// <summary>
    /// Whether this piece joins other's group; pieces group with nothing by default.
    /// </summary>
    public virtual bool GroupCompatibleWith(Element other)
    {
        return false;
    }

    /// <summary>
    /// Called once every group of the board is complete.
    /// </summary>
    public virtual void AfterGroupFullFill()
    {
        ResetTexture();
    }

    protected virtual void AfterInit()
    {
        ResetTexture();
    }

    public Element GetRelativeElement(RelativePosition pos)
    {
        Vector2 coord = GameData.Instance.IdToCoord(Id);
        int x = (int)coord.x;
        int y = (int)coord.y;
        switch (pos)
        {
            case RelativePosition.Left:
                x--;
                break;
            case RelativePosition.Right:
                x += Side;
                break;
            case RelativePosition.Up:
                y += Side;
                break;
            default:
                y--;
                break;
        }
        return GameData.Instance.GetElementAt(GameData.Instance.CoordToId(x, y));
    }

    /// <summary>
    /// Same colour; a colourless (Unknow) piece matches any colour.
    /// </summary>
    public static bool MatchedColor(Element a, Element b)
    {
        return a.Color == b.Color || a.Color == ElementColor.Unknow;
    }

    public string GetColorName()
    {
        return System.Enum.GetName(typeof(ElementColor), Color);
    }

    public bool HaveCage()
    {
        return GameData.Instance._bubbles.TryGetValue(Id, out Element cover) && cover is Cage;
    }

    /// <summary>
    /// Hits this piece now (a special piece fires its skill that way).
    /// </summary>
    public void DelayTrigger()
    {
        GameData.Instance.HurtElements(new Set<Element> { this }, gameObject);
    }

    /// <summary>
    /// Marks the piece as part of the current guide step (drawn above the guide mask) or not.
    /// </summary>
    public void InitGuide()
    {
        TableTemplateGuide guide = SingletonMonoBehaviour<GameController>.Instance.GuideInfo;
        int step = IdiomModel.Instance.GuideStep;
        guideElement = guide != null && step < guide.GIds.Length && guide.GIds[step] != null && System.Array.IndexOf(guide.GIds[step], Id) >= 0;
        SetSortLayerOrder(guideElement ? 3 : (this is Bubble || this is Cage ? 2 : 1));
    }

    /// <summary>
    /// A short shake, after which the piece stands in its cell again.
    /// </summary>
    public void PlayShakeEffect()
    {
        transform.DOShakePosition(0.3f, 0.1f, 10, 90f).OnComplete(() =>
        {
            if (Status == ElementStatus.Normal && GameData.Instance.GetElementAt(Id) == this)
            {
                transform.position = GameData.Instance.GetPosition(this);
            }
        });
    }

    public void ResetTexture()
    {
        GetComponentInChildren<SpriteRenderer>().SetSpriteRenderer(GetTextureName());
    }

    /// <summary>
    /// New texture with the change effect, unless the piece is about to break.
    /// </summary>
    public void ResetTextureEffect()
    {
        ResetTexture();
        if (Hp != 0)
        {
            PlayEffect(Utils.Tongyong_huantuVFX);
        }
    }

    public void SetSortLayerOrder(int order)
    {
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
        {
            sprite.sortingOrder = order;
        }
    }

    /// <summary>
    /// Counts the piece for its goal: it flies to the counter first when NeedFly says so, from the
    /// next frame, so that whoever took it off the board can still use its cell (Id).
    /// </summary>
    public void TryFlyToTarget(Action callback)
    {
        int targetId = Utils.GetTargetIdByTypeAndColor((int)type, (int)Color);
        Status |= ElementStatus.UpdateTarget;
        if (NeedFly())
        {
            StartCoroutine(FlyNextFrame(targetId, callback));
        }
        else
        {
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.UpdateTargetIdNum.Dispatch(targetId);
            callback();
        }
    }

    private IEnumerator FlyNextFrame(int targetId, Action callback)
    {
        yield return null;
        yield return FlyToTarget(targetId, callback);
    }

    /// <summary>
    /// Leaves the scene after being taken off the board: a goal piece counts (and flies to its
    /// counter), any other just plays its clear effect. With fade it is drawn to
    /// GameData.DestroyFadePos instead.
    /// </summary>
    public void Leave(bool fade)
    {
        int targetId = Utils.GetTargetIdByTypeAndColor((int)type, (int)Color);
        bool goal = GameData.Instance.IsTarget(targetId);
        if (goal)
        {
            GameData.Instance.UpdateTarget(targetId);
        }
        if (fade)
        {
            transform.DOMove(GameData.Instance.DestroyFadePos, 0.4f);
            transform.DOScale(0f, 0.4f);
            if (goal)
            {
                Singleton<IdiomSignalManager>.Instance.ViewSignalManager.UpdateTargetIdNum.Dispatch(targetId);
            }
            Destroy(gameObject, 0.4f);
            return;
        }
        PlayExplodeEffect();
        if (goal)
        {
            TryFlyToTarget(() => Destroy(gameObject));
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A one-second effect at the piece.
    /// </summary>
    protected void PlayEffect(GameObject prefab)
    {
        GameObject go = Instantiate(prefab, SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
        go.transform.position = transform.position;
        Destroy(go, 1f);
    }

    /// <summary>
    /// A bomb, missile or double-sphere skill area reaching this piece hurts it once, as
    /// SkillCollider.CanHurt says; the sphere kinds pick their bricks themselves.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        SkillCollider skill = other.GetComponentInParent<SkillCollider>();
        if (skill == null || skill == lastSkill || Status != ElementStatus.Normal)
        {
            return;
        }
        if (skill.skill == SkillEffect.Sphere || skill.skill == SkillEffect.SphereBomb || skill.skill == SkillEffect.SphereMissile || !skill.CanHurt(this))
        {
            return;
        }
        lastSkill = skill;
        GameData.Instance.HurtElements(new Set<Element> { this }, skill.gameObject);
    }
}
