/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;

namespace Piranha
{
    public class CheckPoint : MonoBehaviour
    {
    }
}
