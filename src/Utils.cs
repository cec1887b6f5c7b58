using com.bribevex.Common;
using com.bribevex.Context.Game3D;
using UnityEngine;

/// <summary>
/// Shared Game3D assets that the loaders fill in (skills, god skills, skins, effects) and the
/// board's geometry: cell positions in the world and the goal counter positions.
/// </summary>
public static class Utils
{
    public static float BrickScale = 1f;
    /// <summary>
    /// World size of one board cell.
    /// </summary>
    public static float CellSize = 1f;
    /// <summary>
    /// World position of the middle of the board.
    /// </summary>
    private static readonly Vector3 BoardCenter = new Vector3(0f, -1f, 0f);

    public static GameObject[] SkillGo = new GameObject[10];
    public static GameObject[] GodSkillGo = new GameObject[5];
    public static Texture2D[] BGFrame = new Texture2D[6];
    public static GameObject[] BGSkins = new GameObject[6];
    public static GameObject[] CatSkins = new GameObject[6];
    public static GameObject[] CatHeadSkins = new GameObject[6];
    public static string[] BGNames = { "bg0_Material", "bg1_Material", "bg2_Material", "bg3_Material", "bg4_Material", "bg5_Material" };
    public static string[] CatNames = { "cat0_Material", "cat1_Material", "cat2_Material", "cat3_Material", "cat4_Material", "cat5_Material" };
    public static string[] CatHeadNames = { "head0_Material", "head1_Material", "head2_Material", "head3_Material", "head4_Material", "head5_Material" };

    public static GameObject[] DestroyPrefab = new GameObject[7];
    public static GameObject[] BalloonDestroyPrefab = new GameObject[7];
    public static GameObject[] BoxDestroyPrefab = new GameObject[7];

    public static GameObject PrototypeElement;
    public static GameObject Frame;
    public static GameObject ColorCrayon;
    public static GameObject PoolTableBall;
    public static GameObject Fish;
    public static GameObject Lock;
    public static GameObject DestroyFade;
    public static GameObject RecultCat;
    public static Material EleMatl;

    public static GameObject AmazingVFX;
    public static GameObject AsomeVFX;
    public static GameObject LovelyVFX;
    public static GameObject NiceVFX;
    public static GameObject ZuheVFX;
    public static GameObject DaoDanHCVFX;
    public static GameObject QipaoVFX;
    public static GameObject Deng_dianliangVFX;
    public static GameObject Dengpao_suiVFX;
    public static GameObject TaowaVFX;
    public static GameObject Tongyong_huantuVFX;
    public static GameObject DainjixiaoguoVFX;
    public static GameObject Guodong_posuiVFX;
    public static GameObject BeikeVFX;
    public static GameObject Mofang_jieshuVFX;
    public static GameObject MianyangVFX;
    public static GameObject SteelBoxVFX;
    public static GameObject Boliguan_posuiVFX;
    public static GameObject MumaVFX;

    /// <summary>
    /// Goal id of a piece: bricks count per colour (Brick red = 11), every other kind as a whole
    /// (Chicken = 40, Bubble = 1010).
    /// </summary>
    public static int GetTargetIdByTypeAndColor(int type, int color)
    {
        if (type == (int)ElementType.Brick)
        {
            return type * 10 + color;
        }
        return type * 10;
    }

    /// <summary>
    /// Where the counter of a goal sits: the stage's goals are spread along the top of the screen
    /// in their table order.
    /// </summary>
    public static Vector3 GetFlyPositionByTargetId(int targetId)
    {
        int[] ids = SingletonMonoBehaviour<GameController>.Instance.stageInfo.TargetId;
        int index = System.Array.IndexOf(ids, targetId);
        return new Vector3((index - (ids.Length - 1) / 2f) * 1.5f, 7.5f, 0f);
    }

    /// <summary>
    /// World position of the centre of cell (x, y) on a board of the given size, row 0 at the
    /// bottom; fractional cells give the centre of a larger piece.
    /// </summary>
    public static Vector3 CellToWorld(float x, float y, int width, int height)
    {
        return BoardCenter + new Vector3((x - (width - 1) / 2f) * CellSize, (y - (height - 1) / 2f) * CellSize, 0f);
    }
}
