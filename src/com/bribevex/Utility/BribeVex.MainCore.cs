using UnityEngine;
using AScript;
using com.bribevex.Utility;
using com.bribevex.Common;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.Actor;
namespace com.bribevex.Utility {}
