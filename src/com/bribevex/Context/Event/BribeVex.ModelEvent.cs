using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Context.Event {
}
