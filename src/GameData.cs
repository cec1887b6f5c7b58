using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.Event;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.UI;
using UnityEngine;
using Wintellect.PowerCollections;

/// <summary>
/// The Game3D board of the level being played: the pieces by cell (id = y * width + x, row 0 at
/// the bottom; every cell has a key, null when empty), the bubbles and cages over them, the
/// stage's goals, and each round: damage, falling, refilling, regrouping, and the board saved
/// before a move for the last-step skill.
/// </summary>
public class GameData : Singleton<GameData>
{
    private const int ScorePerClear = 10;

    public Dictionary<int, Element> elements = new Dictionary<int, Element>();
    public Dictionary<int, Element> _bubbles = new Dictionary<int, Element>();
    public GameStates GameState { get; set; }
    /// <summary>
    /// While set, cleared pieces are drawn to DestroyFadePos instead of breaking (the UFO).
    /// </summary>
    public bool DestroyFade;
    public Vector3 DestroyFadePos;

    private int width;
    private int height;
    private TableTemplateStage stage;
    private GameController controller;
    private EventRouterSingle router;
    private readonly Dictionary<int, int> targets = new Dictionary<int, int>();
    private readonly List<Group> groups = new List<Group>();
    private List<int[]> savedPieces;
    private List<int[]> savedCovers;
    private Dictionary<int, int> savedTargets;
    private int savedSteps;
    private int savedScore;

    /// <summary>
    /// Builds the stage's board: frames, pieces and covers, goals, moves and score, then the
    /// groups; play starts in Normal.
    /// </summary>
    public void Reset(TableTemplateStage stage, GameController controller)
    {
        this.stage = stage;
        this.controller = controller;
        if (router != EventRouterSingle.Instance)
        {
            router = EventRouterSingle.Instance;
            router.Listen(EventName.Game3D_Quit_Game, arrayList => ClearBoard());
        }
        ClearBoard();
        height = stage.Cells.Length;
        width = stage.Cells[0].Length;
        for (int id = 0; id < width * height; id++)
        {
            elements[id] = null;
        }
        for (int i = 0; i < stage.TargetId.Length; i++)
        {
            targets[stage.TargetId[i]] = stage.TargetNum[i];
        }
        IdiomModel.Instance.StepLeft = stage.Step;
        IdiomModel.Instance.CurScore = 0;
        IdiomModel.Instance.CurMaxScore = stage.MaxScore;
        BuildFrames();
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                int code = stage.Cells[height - 1 - y][x];
                if (code != 0)
                {
                    ElementFactory.Create((ElementType)(code / 100), CoordToId(x, y), (ElementColor)(code / 10 % 10), code % 10);
                }
            }
        }
        if (stage.Covers != null)
        {
            foreach (int[] cover in stage.Covers)
            {
                ElementFactory.Create((ElementType)cover[2], CoordToId(cover[0], cover[1]), ElementColor.Basic, 0);
            }
        }
        ReGroup();
        GameState = GameStates.Normal;
    }

    /// <summary>
    /// Forgets the board (the level was left); its objects go with the layers.
    /// </summary>
    private void ClearBoard()
    {
        elements.Clear();
        _bubbles.Clear();
        targets.Clear();
        savedPieces = null;
    }

    private void BuildFrames()
    {
        for (int id = 0; id < width * height; id++)
        {
            GameObject frame = Object.Instantiate(Utils.Frame, controller.FramesLayer);
            frame.transform.position = GetPosition(id, 1);
        }
    }

    public Vector2 IdToCoord(int id)
    {
        return new Vector2(id % width, id / width);
    }

    /// <summary>
    /// The cell id of (x, y), or -1 outside the board.
    /// </summary>
    public int CoordToId(int x, int y)
    {
        return x >= 0 && x < width && y >= 0 && y < height ? y * width + x : -1;
    }

    public Element GetElementAt(int id)
    {
        return elements.TryGetValue(id, out Element element) ? element : null;
    }

    /// <summary>
    /// World position of a piece of side cells anchored at cell id.
    /// </summary>
    public Vector3 GetPosition(int id, int side)
    {
        Vector2 coord = IdToCoord(id);
        return Utils.CellToWorld(coord.x + (side - 1) / 2f, coord.y + (side - 1) / 2f, width, height);
    }

    public Vector3 GetPosition(Element element)
    {
        return GetPosition(element.Id, element.Side);
    }

    public Vector3 GetPositionForGodSkill(int id)
    {
        return GetPosition(id, 1);
    }

    /// <summary>
    /// The top edge of id's column.
    /// </summary>
    public Vector3 GetColumnTop(int id)
    {
        return GetPosition(CoordToId((int)IdToCoord(id).x, height - 1), 1) + Vector3.up * Utils.CellSize / 2f;
    }

    public Vector3 RandomDestroyFadePosition()
    {
        return GetPosition(Random.Range(0, width * height), 1);
    }

    /// <summary>
    /// A random colour among the stage's colours.
    /// </summary>
    public ElementColor RandomColor()
    {
        return (ElementColor)stage.Colors[Random.Range(0, stage.Colors.Length)];
    }

    /// <summary>
    /// The colour a tap on element stands for: a cover's is that of the piece under it.
    /// </summary>
    public ElementColor GetElementColor(Element element)
    {
        Element under = GetElementAt(element.Id);
        if ((element is Bubble || element is Cage) && under != null)
        {
            return under.Color;
        }
        return element.Color;
    }

    /// <summary>
    /// Puts a piece on the board in its cells (a cover over its cell), replacing the piece there.
    /// </summary>
    public void Place(Element element)
    {
        if (element is Bubble || element is Cage)
        {
            _bubbles[element.Id] = element;
        }
        else
        {
            foreach (int cell in CellsOf(element))
            {
                Element old = elements[cell];
                if (old != null)
                {
                    RemoveFromBoard(old);
                    Object.Destroy(old.gameObject);
                }
                elements[cell] = element;
            }
        }
        Vector2 coord = IdToCoord(element.Id);
        element.name = element.GetElementType() + " " + coord.x + "," + coord.y;
        element.transform.position = GetPosition(element);
    }

    private List<int> CellsOf(Element element)
    {
        var cells = new List<int>();
        Vector2 coord = IdToCoord(element.Id);
        for (int dy = 0; dy < element.Side; dy++)
        {
            for (int dx = 0; dx < element.Side; dx++)
            {
                cells.Add(CoordToId((int)coord.x + dx, (int)coord.y + dy));
            }
        }
        return cells;
    }

    /// <summary>
    /// The distinct pieces on the board, each at its anchor cell.
    /// </summary>
    private List<Element> Pieces()
    {
        var pieces = new List<Element>();
        foreach (KeyValuePair<int, Element> cell in elements)
        {
            if (cell.Value != null && cell.Value.Id == cell.Key)
            {
                pieces.Add(cell.Value);
            }
        }
        return pieces;
    }

    /// <summary>
    /// One hit for each piece on the board in the set (a bubble or cage over it takes the hit in
    /// its place); a piece worn down to 0 leaves the board, and a special piece fires its skill.
    /// </summary>
    public void HurtElements(Set<Element> hurtList, GameObject source)
    {
        foreach (Element element in hurtList.ToArray())
        {
            if (element == null)
            {
                continue;
            }
            bool cover = element is Bubble || element is Cage;
            if (cover ? !_bubbles.TryGetValue(element.Id, out Element own) || own != element : GetElementAt(element.Id) != element)
            {
                continue;
            }
            Element target = element;
            if (!cover && _bubbles.TryGetValue(element.Id, out Element over))
            {
                target = over;
            }
            if (target.Hp == 0)
            {
                continue;
            }
            target.DoDamage();
            if (target == element && !cover && element.Hp == 0)
            {
                Kill(element);
            }
        }
    }

    /// <summary>
    /// A worn-down piece leaves the board and scores; a special piece (not one being combined)
    /// fires its own skill first.
    /// </summary>
    private void Kill(Element element)
    {
        if (element is ExplodeAbleElement && (element.Status & ElementStatus.Combining) == 0)
        {
            controller.StartCoroutine(controller.SkillTrigger(element.Id, false));
        }
        RemoveFromBoard(element);
        IdiomModel.Instance.CurScore += ScorePerClear;
        element.Leave(DestroyFade);
    }

    /// <summary>
    /// Empties the piece's cells; it no longer takes taps or hits.
    /// </summary>
    private void RemoveFromBoard(Element element)
    {
        foreach (int cell in CellsOf(element))
        {
            if (GetElementAt(cell) == element)
            {
                elements[cell] = null;
            }
        }
        Object.Destroy(element.GetComponent<BoxCollider2D>());
    }

    public void RemoveElementById(int id)
    {
        Element element = GetElementAt(id);
        if (element != null)
        {
            RemoveFromBoard(element);
        }
    }

    /// <summary>
    /// A broken bubble or cage leaves its cell and scores.
    /// </summary>
    public void RemoveBubbleAt(int id)
    {
        if (!_bubbles.TryGetValue(id, out Element cover))
        {
            return;
        }
        _bubbles.Remove(id);
        Object.Destroy(cover.GetComponent<BoxCollider2D>());
        IdiomModel.Instance.CurScore += ScorePerClear;
        cover.Leave(false);
    }

    public bool HaveNoneNormalElement()
    {
        foreach (Element element in elements.Values)
        {
            if (element != null && element.Status != ElementStatus.Normal)
            {
                return true;
            }
        }
        return false;
    }

    public int[] GetExplodeEffectAt<T>(int id) where T : Element
    {
        Group single = new Group();
        single.Add(GetElementAt(id));
        return single.GetExplodeEffect<T>();
    }

    /// <summary>
    /// Pieces fall into the empty cells below them (a caged piece stays locked in its cell), new
    /// bricks drop from above into every cell still empty (also under a piece that cannot fall),
    /// and the groups are rebuilt.
    /// </summary>
    public void ReBuildData()
    {
        Fall();
        Refill();
        ReGroup();
    }

    private void Fall()
    {
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                int id = CoordToId(x, y);
                Element element = elements[id];
                if (element == null || element.Id != id || !(element is FallableElement) || element.HaveCage())
                {
                    continue;
                }
                int drop = 0;
                while (RowFree(x, y - drop - 1, element.Side))
                {
                    drop++;
                }
                if (drop > 0)
                {
                    Vector3 from = element.transform.position;
                    RemoveFromCells(element);
                    element.Id = CoordToId(x, y - drop);
                    Place(element);
                    element.transform.position = from;
                    ((IDropAble)element).DropTo(GetPosition(element));
                }
            }
        }
    }

    private void RemoveFromCells(Element element)
    {
        foreach (int cell in CellsOf(element))
        {
            elements[cell] = null;
        }
    }

    private bool RowFree(int x, int y, int side)
    {
        for (int dx = 0; dx < side; dx++)
        {
            if (CoordToId(x + dx, y) < 0 || elements[CoordToId(x + dx, y)] != null)
            {
                return false;
            }
        }
        return true;
    }

    private void Refill()
    {
        for (int x = 0; x < width; x++)
        {
            int fresh = 0;
            for (int y = 0; y < height; y++)
            {
                if (elements[CoordToId(x, y)] != null)
                {
                    continue;
                }
                Element brick = ElementFactory.Create(ElementType.Brick, CoordToId(x, y), ElementColor.Random, 0);
                brick.transform.position += Vector3.up * (height + fresh++ - y) * Utils.CellSize;
                ((IDropAble)brick).DropTo(GetPosition(brick), true);
            }
        }
    }

    /// <summary>
    /// Rebuilds the groups: pieces that accept each other (GroupCompatibleWith both ways) and
    /// touch are one group; then every piece hears AfterGroupFullFill (bricks take their shape).
    /// </summary>
    public void ReGroup()
    {
        groups.Clear();
        List<Element> pieces = Pieces();
        foreach (Element piece in pieces)
        {
            piece.Group = null;
        }
        foreach (Element piece in pieces)
        {
            if (piece.Group != null)
            {
                continue;
            }
            Group group = new Group();
            groups.Add(group);
            piece.Group = group;
            group.Add(piece);
            for (int i = 0; i < group.Count(); i++)
            {
                Element member = group.Members[i];
                foreach (Element next in Neighbours(member))
                {
                    if (next.Group == null && member.GroupCompatibleWith(next) && next.GroupCompatibleWith(member))
                    {
                        next.Group = group;
                        group.Add(next);
                    }
                }
            }
        }
        foreach (Element piece in pieces)
        {
            piece.AfterGroupFullFill();
            if (controller.GuideInfo != null)
            {
                piece.InitGuide();
            }
        }
    }

    private List<Element> Neighbours(Element element)
    {
        var list = new List<Element>();
        foreach (int cell in CellsOf(element))
        {
            Vector2 c = IdToCoord(cell);
            int[] around = { CoordToId((int)c.x - 1, (int)c.y), CoordToId((int)c.x + 1, (int)c.y), CoordToId((int)c.x, (int)c.y - 1), CoordToId((int)c.x, (int)c.y + 1) };
            foreach (int id in around)
            {
                Element next = GetElementAt(id);
                if (next != null && next != element && !list.Contains(next))
                {
                    list.Add(next);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// The idle hint: a random group that a tap would clear lights up.
    /// </summary>
    public void RandomBrickGroup()
    {
        List<Group> clearable = groups.FindAll(g => g.Count() >= 2 && g.Members[0].CanEliminate());
        if (clearable.Count == 0)
        {
            return;
        }
        foreach (Element member in clearable[Random.Range(0, clearable.Count)].Members)
        {
            GameObject hint = Object.Instantiate(Utils.ZuheVFX, controller.EffectsLayer);
            hint.transform.position = member.transform.position;
            Object.Destroy(hint, 1f);
        }
    }

    /// <summary>
    /// Shuffles the colours of the plain uncaged bricks among them and regroups.
    /// </summary>
    public void ReOrderBricks()
    {
        List<Element> bricks = Pieces().FindAll(p => p is Brick && !(p is ExplodeAbleElement) && !p.HaveCage());
        var colors = new List<ElementColor>();
        foreach (Element brick in bricks)
        {
            colors.Add(brick.Color);
        }
        foreach (Element brick in bricks)
        {
            int pick = Random.Range(0, colors.Count);
            brick.SetUpColor(colors[pick]);
            colors.RemoveAt(pick);
            brick.ResetTextureEffect();
        }
        ReGroup();
    }

    /// <summary>
    /// Turns a random plain brick into a special piece of type, which flies in from cell
    /// position; rgb picks a sphere's colour (1-3 that colour, otherwise a random one).
    /// </summary>
    public void RandomReplaceBrickTo(ElementType type, int position, int rgb)
    {
        List<Element> bricks = Pieces().FindAll(p => p is Brick && !(p is ExplodeAbleElement) && !p.HaveCage());
        if (bricks.Count == 0)
        {
            return;
        }
        Element old = bricks[Random.Range(0, bricks.Count)];
        ElementColor color = rgb >= 1 && rgb <= 3 ? (ElementColor)rgb : ElementColor.Random;
        Element special = ElementFactory.Create(type, old.Id, color, 0);
        special.transform.position = GetPosition(position, 1);
        ((IDropAble)special).DropTo(GetPosition(special));
    }

    /// <summary>
    /// A move starts: the board is saved for the last-step skill and one move is spent.
    /// </summary>
    public void OnOperationStart()
    {
        savedPieces = new List<int[]>();
        foreach (Element piece in Pieces())
        {
            savedPieces.Add(new[] { piece.Id, (int)piece.GetElementType(), (int)piece.Color, piece.Hp });
        }
        savedCovers = new List<int[]>();
        foreach (Element cover in _bubbles.Values)
        {
            savedCovers.Add(new[] { cover.Id, (int)cover.GetElementType() });
        }
        savedTargets = new Dictionary<int, int>(targets);
        savedSteps = IdiomModel.Instance.StepLeft;
        savedScore = IdiomModel.Instance.CurScore;
        IdiomModel.Instance.StepLeft--;
    }

    /// <summary>
    /// A move has settled: with no moves left and goals still open, the level is lost and the
    /// fail panel opens.
    /// </summary>
    public void OnOperationEnd()
    {
        if (GameState != GameStates.GameOver && IdiomModel.Instance.StepLeft <= 0 && !TargetsCleared())
        {
            GameState = GameStates.GameOver;
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = UIDefine.Name.GameFail, ShowParams = new object[] { 1 } });
        }
    }

    public bool CheckResetFromLast()
    {
        return savedPieces != null;
    }

    /// <summary>
    /// Puts back the board saved before the last move (the layers were emptied by the caller),
    /// with its goals, moves and score; it can be done once per move.
    /// </summary>
    public void ResetFromLast()
    {
        List<int[]> pieces = savedPieces;
        savedPieces = null;
        foreach (int id in new List<int>(elements.Keys))
        {
            elements[id] = null;
        }
        _bubbles.Clear();
        BuildFrames();
        foreach (int[] piece in pieces)
        {
            ElementFactory.Create((ElementType)piece[1], piece[0], (ElementColor)piece[2], piece[3]);
        }
        foreach (int[] cover in savedCovers)
        {
            ElementFactory.Create((ElementType)cover[1], cover[0], ElementColor.Basic, 0);
        }
        targets.Clear();
        foreach (KeyValuePair<int, int> target in savedTargets)
        {
            targets[target.Key] = target.Value;
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.ResetTargetIdNum.Dispatch(target.Key, target.Value);
        }
        IdiomModel.Instance.StepLeft = savedSteps;
        IdiomModel.Instance.CurScore = savedScore;
        ReGroup();
    }

    /// <summary>
    /// Whether targetId is one of the stage's goals still to be reached.
    /// </summary>
    public bool IsTarget(int targetId)
    {
        return targets.TryGetValue(targetId, out int left) && left > 0;
    }

    /// <summary>
    /// One more of a goal reached; when the last goal is done the board reports TargetClear.
    /// </summary>
    public void UpdateTarget(int targetId)
    {
        if (!IsTarget(targetId))
        {
            return;
        }
        targets[targetId]--;
        if (TargetsCleared())
        {
            EventRouterSingle.Instance.Trigger(EventName.Game3D_TargetClear);
        }
    }

    private bool TargetsCleared()
    {
        foreach (int left in targets.Values)
        {
            if (left > 0)
            {
                return false;
            }
        }
        return true;
    }
}
