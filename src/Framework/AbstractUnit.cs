/*
 * Base unit component holding a level set from outside, designer-entered description strings, and
 * a facing direction that Flip toggles.
 */
using UnityEngine;

namespace Framework
{
	public abstract class AbstractUnit : MonoBehaviour
	{
		/// <summary>
		/// The level of the unit, delivered by the generator
		/// </summary>
		protected int unitLevel;

		[SerializeField]
		protected string unitName;

        [SerializeField]
        protected string description;

        [SerializeField]
        protected string healthAsDescription;

		[SerializeField]
		protected string damageAsDescription;

		[SerializeField]
		protected string attackRangeAsDescription;

		[SerializeField]
		protected string attackSpeedAsDescription;

		[SerializeField]
		protected string moveSpeedAsDescription;

        /// <summary>
        /// Starts true; Flip changes it together with the sign of the scale.
        /// </summary>
        protected bool isFacingRight = true;
        
        #region mgmt

        public void SetUnitLevel(int unitLevel)
		{
			this.unitLevel = unitLevel;
		}

		public int GetUnitLevel()
		{
			return this.unitLevel;
		}

        #endregion

        #region Utils

        /// <summary>
        /// Flip the unit to the opposite side.
        /// </summary>
        public virtual void Flip()
        {
            // The flag and the scale are changed together so they stay in step; e.g. a
            // localScale.x of 1 becomes -1 and isFacingRight goes from true to false.
            isFacingRight = !isFacingRight;
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
        #endregion
    }
}
