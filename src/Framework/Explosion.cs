/*
 * Destroys its own GameObject once AnimationDone is called.
 */
using UnityEngine;

namespace Framework
{
	public class Explosion : MonoBehaviour {
		public void AnimationDone() {
			Destroy(gameObject);
		}
	}
}
