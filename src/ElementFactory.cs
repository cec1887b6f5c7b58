using com.bribevex.Common;
using com.bribevex.Context.Game3D;
using UnityEngine;
using Type = System.Type;

/// <summary>
/// Creates board pieces from the Element prototype prefab: the kind's component is added to a
/// copy, set up for its cell and put on the board (covers on the bubble layer, the rest on the
/// brick layer), replacing what was in that cell.
/// </summary>
public static class ElementFactory
{
    public static Element CreateBomb(int id, Vector3 position, Transform parent, bool playChangeEffect = true)
    {
        return CreateAt(ElementType.Bomb, id, ElementColor.Random, position, playChangeEffect);
    }

    /// <summary>
    /// A horizontal or a vertical missile, at random.
    /// </summary>
    public static Element CreateRandomMissile(int id, Vector3 position, Transform parent, bool playChangeEffect = true)
    {
        ElementType type = Random.Range(0, 2) == 0 ? ElementType.MissileHorizon : ElementType.MissileVertical;
        return CreateAt(type, id, ElementColor.Random, position, playChangeEffect);
    }

    public static Element CreateHorizonMissile(int id, Vector3 position, Transform parent, bool playChangeEffect = true)
    {
        return CreateAt(ElementType.MissileHorizon, id, ElementColor.Random, position, playChangeEffect);
    }

    public static Element CreateSphere(int id, ElementColor color, Vector3 position, Transform parent, bool playChangeEffect = true)
    {
        return CreateAt(ElementType.Sphere, id, color, position, playChangeEffect);
    }

    /// <summary>
    /// A special piece for cell id, shown at position (where the piece it replaces stood), with the
    /// change effect there when playChangeEffect is set. The piece always joins the controller's
    /// brick layer, so clearing the board removes it whatever parent the caller names.
    /// </summary>
    private static Element CreateAt(ElementType type, int id, ElementColor color, Vector3 position, bool playChangeEffect)
    {
        Element element = Create(type, id, color, 0);
        element.transform.position = position;
        if (playChangeEffect)
        {
            GameObject go = Object.Instantiate(Utils.Tongyong_huantuVFX, SingletonMonoBehaviour<GameController>.Instance.EffectsLayer);
            go.transform.position = position;
            Object.Destroy(go, 1f);
        }
        return element;
    }

    /// <summary>
    /// A piece of the given kind for cell id (hp 0 = the kind's default hit points).
    /// </summary>
    public static Element Create(ElementType type, int id, ElementColor color, int hp)
    {
        GameController controller = SingletonMonoBehaviour<GameController>.Instance;
        bool cover = type == ElementType.Bubble || type == ElementType.Cage;
        GameObject go = Object.Instantiate(Utils.PrototypeElement, cover ? controller.BubblesLayer : controller.BricksLayer);
        Element element = (Element)go.AddComponent(KindOf(type));
        element.Init(id, type, color, hp);
        GameData.Instance.Place(element);
        return element;
    }

    private static Type KindOf(ElementType type)
    {
        switch (type)
        {
            case ElementType.Brick: return typeof(Brick);
            case ElementType.Bubble: return typeof(Bubble);
            case ElementType.Cage: return typeof(Cage);
            case ElementType.Bulb: return typeof(Bulb);
            case ElementType.Chicken: return typeof(Chicken);
            case ElementType.ColorCrayon: return typeof(ColorCrayon);
            case ElementType.DogToy: return typeof(DogToy);
            case ElementType.Doll: return typeof(Doll);
            case ElementType.Sphere: return typeof(Sphere);
            case ElementType.Bomb:
            case ElementType.MissileHorizon:
            case ElementType.MissileVertical: return typeof(ExplodeAbleElement);
            case ElementType.Balloon: return typeof(Balloon);
            case ElementType.Box: return typeof(Box);
            case ElementType.MagicBox: return typeof(MagicBox);
            case ElementType.Jelly: return typeof(Jelly);
            case ElementType.Sheep: return typeof(Sheep);
            case ElementType.PoolTable: return typeof(PoolTable);
            case ElementType.Helicopter: return typeof(Helicopter);
            case ElementType.SteelBox: return typeof(SteelBox);
            case ElementType.WashingMachine: return typeof(WashingMachine);
            case ElementType.SugerBowl: return typeof(SugerBowl);
            case ElementType.Mussel: return typeof(Mussel);
            case ElementType.LampBelt: return typeof(LampBelt);
            case ElementType.NotExist: return typeof(NotExist);
            default: return typeof(FallableElement);
        }
    }
}
