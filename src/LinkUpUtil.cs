/*
 * Index-swap helpers for point and link lists, plus an ordering of LinkPath candidates and an
 * insertion sort that applies it. Paths are ranked by degreePathExist, then by how lowDegree
 * compares with degree; a negative result puts the first path earlier.
 */
using System.Collections.Generic;
public static class LinkUpUtil
{
    public static void swapLinkPoint(List<LinkPoint> list, int index0,
        int index1)
    {
        LinkPoint temp = list[index0];
        list[index0] = list[index1];
        list[index1] = temp;
    }

    public static void swapLink(List<Link> list, int index0, int index1)
    {
        Link temp = list[index0];
        list[index0] = list[index1];
        list[index1] = temp;
    }

    /**
     * 退化最大的路径小于消除路径则比较消除路径的长度，路径越短越优，
 	 * 退化最大的路径大于消除路径则比较退化路径的长度，路径越长越优。
     */
    public static int compareLinkPath(LinkPath path1,LinkPath path2){
        //排序不等于，有退化路径的小
        if(path2==null)	{
            return -1;
        }
        if (path1 == null)
        {
            return 1;
        }

        // Paths with a degree path come before those without.
        if(path1.degreePathExist&&!path2.degreePathExist){
            return -1;
        }
        if(path2.degreePathExist&&!path1.degreePathExist){
            return 1;
        }
        //有退化路径的里边，长度大大的小
        if(path1.degreePathExist&&path2.degreePathExist){
			// Among paths with a degree path, the larger lowDegree comes first: lowDegree 5
			// against 3 gives 3 - 5 = -2, so path1 leads.
			return path2.lowDegree - path1.lowDegree;
        }
        //消除路径超过退化路径的小
        if(path1.lowDegree<path1.degree&&path2.lowDegree>path2.degree){
            return -1;
        }
        if(path1.lowDegree>path1.degree&&path2.lowDegree<path2.degree){
            return 1;
        }
        //消除路径超过退化路径的里边，长度小的小
        if(path1.lowDegree<path1.degree&&path2.lowDegree<path2.degree){
            // Within that group, the smaller lowDegree comes first.
            return path1.lowDegree-path2.lowDegree;
        }

        return path1.lowDegree-path2.lowDegree;
    }

    /// <summary>
    /// Insertion sort that shifts earlier items only while the compare is strictly negative, so
    /// equal paths keep their order.
    /// </summary>
    public static void sortLinkPath(List<LinkPath> list) {
        for (int i = 1; i < list.Count; i++) {
            int insertIndex = i;
            LinkPath temp = list[insertIndex];

            for (; insertIndex > 0; insertIndex--) {
                // 前面的插入点大于记录值就移位
                if (compareLinkPath(temp, list[insertIndex - 1]) < 0) {
                    // 序列1 ，2，3，4，8，5，6
                    list[insertIndex] = list[insertIndex - 1];

                    // 如果匹配到insertIndex == 0 则跳出，并把插入点赋值
                    // 赋值点的位置为i
                } else {
                    break;
                }
            }

            // 赋值点的位置为i
            if (insertIndex != i) {
                // Writes the held item into the gap left by the shifting.
                list[insertIndex] = temp;
            }
        }
    }
}
