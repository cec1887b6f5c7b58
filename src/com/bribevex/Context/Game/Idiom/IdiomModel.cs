using System.Collections.Generic;
using UnityEngine;
using com.bribevex.Context.UI;
using com.bribevex.Common;


namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// One cell position in a level's layout.
    /// </summary>
    [System.Serializable]
    public class Tetris
    {
        public int X;
        public int Y;
    }
    /// <summary>
    /// Serialised data for one level; the cell list starts empty, never null.
    /// </summary>
    [System.Serializable]
    public class IdiomData : JsonData
    {
        public int Level;
        public int LineNum;
        public List<Tetris> Tetris=new List<Tetris>();
    }
    [System.Serializable]
    public class IdiomLevelData
    {
        /// <summary>
        /// All level layouts; the list starts empty, never null.
        /// </summary>
        public List<IdiomData> TetrisDatas=new List<IdiomData>();
    }

    
}
