using UnityEngine;

namespace com.bribevex.Common {
}
