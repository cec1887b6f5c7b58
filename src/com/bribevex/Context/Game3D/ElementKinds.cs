namespace com.bribevex.Context.Game3D
{
    /// <summary>
    /// Element kinds that the board code only tells apart by type; they behave as plain pieces.
    /// </summary>
    public class Balloon : FallableElement { }

    public class Box : FallableElement { }

    public class Helicopter : FallableElement { }

    public class Jelly : FallableElement { }

    public class LampBelt : FallableElement { }

    public class MagicBox : FallableElement { }

    public class Mussel : FallableElement { }

    public class PoolTable : FallableElement { }

    public class Sheep : FallableElement { }

    public class SteelBox : FallableElement { }

    public class SugerBowl : FallableElement { }

    public class WashingMachine : FallableElement { }

    /// <summary>
    /// A placeholder piece that stands in a cell without taking part in play.
    /// </summary>
    public class NotExist : Element { }

    /// <summary>
    /// The colour ball: a special piece that strikes every brick of its colour.
    /// </summary>
    public class Sphere : ExplodeAbleElement { }
}
