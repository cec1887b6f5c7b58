/*
 * Runs when the star signal fires, and only logs its injected integer parameter between
 * angle-bracket markers.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace com.bribevex.Context.Game.Idiom
{
    public class GetStarCommand : Command
    {
        [Inject]
        public int Param { get; set; }

        public override void Execute()
        {
            Debug.LogFormat(">>>{0}<<<", Param);
        }
    }
}
