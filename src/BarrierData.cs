/*
 * Serializable level data: board width and height limits, a maximum degree, an array of columns
 * whose patches are flagged inPattern, item ids, and per-level areas listing minimum and maximum
 * counts for each link degree.
 */
using System;
using UnityEngine;

using com.bribevex.Common;

[Serializable]
public  class BarrierData{
    public  int       horizontalMax;
    public  int       verticalMax;
    public  int  maxDegree;
    public  BoardColumn[]             boardColumn;
    public  int[]              items;
    public PatchAreaData[] areaData;
}

[Serializable]
public  class BoardColumn{
    public  PatchData[]                patches;

}

[Serializable]
public  class PatchData{
    public  bool                    inPattern;
}

[Serializable]
public class PatchAreaData
{
    public int level;
    public LinkDegreeData[] degreeDatas;
}

[Serializable]
public class LinkDegreeData
{
    public int degree;
    public int minCount;
    public int maxCount;
}
