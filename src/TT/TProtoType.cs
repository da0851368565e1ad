using UnityEngine;

namespace TT
{
}
