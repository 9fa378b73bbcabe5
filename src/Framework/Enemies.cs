/*
 * Empty MonoBehaviour component with no fields or behaviour.
 */
using UnityEngine;

namespace Framework
{
	public class Enemies : MonoBehaviour
	{

	}
}
