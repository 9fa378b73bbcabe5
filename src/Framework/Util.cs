using UnityEngine;
using System;
using System.Collections;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Piranha;

namespace Framework
{
	public static class Util
	{
		#region Rotation/Movement Methods

		/// <summary>
		/// Enum values are angles in degrees, subtracted so the sprite's drawn facing points at the
		/// target.
		/// </summary>
		public enum FacingDirection	{ UP = 270, DOWN = 90, LEFT = 180, RIGHT = 0 };


		public static Quaternion FaceObject(Vector2 targetPosition, Vector2 startingPosition)
		{
			return FaceObject (targetPosition, startingPosition, FacingDirection.RIGHT);
		}

		public static Quaternion FaceObject (Vector2 targetPosition, Vector2 startingPosition, FacingDirection facing)
		{
			// Direction runs from target to start, so with RIGHT the result points away from the
			// target unless the sprite art faces the other way.
			Vector2 dir = startingPosition - targetPosition;   
			float angleInRadians = Mathf.Atan2(dir.y, dir.x);
			float angle = angleInRadians*Mathf.Rad2Deg;
			angle -= (int)facing;
			return Quaternion.AngleAxis (angle, Vector3.forward);
		}

		// Rotates the sprite towards an object/location
		public static Quaternion FaceObject (Vector2 targetPosition, Vector2 startingPosition, FacingDirection facing, 
		                                    float maximumRotationSpeed, ref float oldAngle)
		{
			Vector2 dir = startingPosition - targetPosition;   
			float angleInRadians = Mathf.Atan2(dir.y, dir.x);
			float angle = angleInRadians * Mathf.Rad2Deg;
			angle -= (int)facing;

			// Angles are negated so that the turning comparisons below run on the opposite sign
			// convention to oldAngle.
			float startAngle = oldAngle*-1;
			float endAngle = angle*-1;
			
			// Check first frame
			if (startAngle == 0)
			{
				startAngle = endAngle;
				oldAngle = angle;
			}

			// Rotational calculation
			if (startAngle - endAngle >= 0)
			{
				// A gap of 180 degrees or more is shorter the other way round, so the turn
				// direction is flipped.
				if (startAngle - endAngle >= 180)
				{
					RotateClockwise (ref oldAngle, angle, startAngle, endAngle, maximumRotationSpeed);
				}
				else
				{
					RotateCounterClockwise (ref oldAngle, angle, startAngle, endAngle, maximumRotationSpeed);
				}
			}
			else if (startAngle - endAngle < 0)
			{
				if (startAngle - endAngle <= -180)
				{
					RotateCounterClockwise (ref oldAngle, angle, startAngle, endAngle, maximumRotationSpeed);
				}
				else
				{
					RotateClockwise (ref oldAngle, angle, startAngle, endAngle, maximumRotationSpeed);
				}
			}

			return Quaternion.AngleAxis (oldAngle, Vector3.forward);
		}

		static void RotateClockwise (ref float oldAngle, float targetAngle, float startAngle, float endAngle, float maximumRotateSpeed)
		{
			float newAngle = oldAngle - CalculateRotationSpeed (startAngle, endAngle, maximumRotateSpeed);
			// Wraps the stored angle so it stays within the band -450..-90 used by
			// RotateCounterClockwise.
			if (newAngle < -450)
			{
				newAngle += 360;
			}
			oldAngle = newAngle;
		}

		static void RotateCounterClockwise (ref float oldAngle, float targetAngle, float startAngle, float endAngle,  float maximumRotateSpeed)
		{
			float newAngle = oldAngle + CalculateRotationSpeed (startAngle, endAngle, maximumRotateSpeed);
			if (newAngle > -90)
			{
				newAngle -= 360;
			}
			oldAngle = newAngle;
		} 
			
		/// <summary>
		/// Compares magnitudes only, and caps the step at maximumRotateSpeed; a negative result is
		/// clamped to 0, e.g. start 30, end 50 gives no movement.
		/// </summary>
		static float CalculateRotationSpeed(float startAngle, float endAngle, float maximumRotateSpeed)
		{
			if (startAngle < 0) startAngle *= -1;
			if (endAngle < 0) endAngle *= -1;
			
			float speed;
			// Needs to be > or <
			if (startAngle - endAngle >= maximumRotateSpeed || startAngle - endAngle <= maximumRotateSpeed*-1)
				speed = maximumRotateSpeed;
			else
				speed = startAngle - endAngle;
			
			return speed < 0 ? 0 : speed;
		}

		// Moves an object to another object ... note Mathf uses radians! Not degrees!
		public static Vector2 MoveTowards (Vector2 position, Vector2 target, float speed)
		{
			// The lines below convert it back to radians.
			float angleInDegrees = Mathf.Atan2(target.y - position.y, target.x - position.x)*180/Mathf.PI;

			Vector2 movement = new Vector2(0, 0); 

			// The result is a velocity of length speed toward target, e.g. speed 2 toward (3,4)
			// from the origin gives (1.2, 1.6).
			movement.x = Mathf.Cos ((angleInDegrees*Mathf.PI)/180)*speed;
			movement.y = Mathf.Sin ((angleInDegrees*Mathf.PI)/180)*speed;

			return movement;
		}


		#endregion
		#region Serialize/deserialize
		public static string SerializeToString(object obj)
		{
			// Uses the runtime type, so a derived object serializes with its own fields.
			XmlSerializer serializer = new XmlSerializer(obj.GetType());
			using (StringWriter writer = new StringWriter())
			{
				serializer.Serialize(writer, obj);
				return writer.ToString();
			}
		}

		#endregion
		#region Misc Methods

		public static IEnumerator ReloadGame (int waitTimeBeforeLoadingInSeconds, int levelToLoad)
		{
			yield return new WaitForSeconds(waitTimeBeforeLoadingInSeconds);
			Application.LoadLevel(levelToLoad);
		}
		
		// see http://forum.unity3d.com/threads/81230-Check-if-vector-is-null
		// Suggests making a nullVector off another Vector3.Up for example (or if old, actually a throwaway dataWrapper class)
		public static bool IsVectorNull (Vector2 vector)
		{
			// NaN stands in for "no value", since Vector2 is a struct and cannot be null.
			if (float.IsNaN (vector.x) || float.IsNaN (vector.y))
			{
				return true;
			}
			return false;
		}

		public static bool IsVectorNull (Vector3 vector)
		{ 
			if (float.IsNaN (vector.x) || float.IsNaN (vector.y) || float.IsNaN(vector.z))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Sets the caller's vector through ref and also returns the NaN copy.
		/// </summary>
		public static Vector2 SetVectorNull (ref Vector2 vector)
		{ 
			vector.x = float.NaN;
			vector.y = float.NaN;
			
			return vector;
		}

		public static Vector3 SetVectorNull (ref Vector3 vector)
		{ 
			vector.x = float.NaN;
			vector.y = float.NaN;
			vector.z = float.NaN;
			return vector;
		}

		/// <summary>
		/// The type must be marked [Serializable] or BinaryFormatter throws.
		/// </summary>
		public static T DeepClone<T>(T obj)
		{
			using (var ms = new System.IO.MemoryStream())
			{
				var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				formatter.Serialize(ms, obj);
				// The stream is rewound so Deserialize reads from the start of what was just
				// written.
				ms.Position = 0;
				
				return (T)formatter.Deserialize(ms);
			}
		}

		public static int GetTimeLoggedOutInSeconds(string lastLogin)
		{
			// Parse throws on text that is not a date.
			return GetTimeLoggedOutInSeconds(DateTime.Parse (lastLogin));
		}



		public static int GetTimeLoggedOutInSeconds(DateTime lastLogin)
		{
			// Compared in UTC, so lastLogin should also be UTC or the result shifts by the local
			// offset.
			DateTime secondDate = DateTime.Now.ToUniversalTime();
			
			TimeSpan difference = secondDate.Subtract(lastLogin);
			return Util.ConvertDoubleToInt(difference.TotalSeconds);
		}
	
		public static int ConvertDoubleToInt(double valueToConvert)
		{
			int result = 0;
			
			try
			{
				// Convert.ToInt32 rounds half to even, e.g. 2.5 becomes 2.
				result = Convert.ToInt32(valueToConvert);
			}
			catch (OverflowException)
			{
				// change the value
				result = int.MaxValue;
			}
			
			return result;
		}

		public static bool IsEmailValid(string email)
		{
			// Added a string empty check as this can become more of a problem with the regex below
			if (string.IsNullOrEmpty(email))
				return false; // Short circuit if the email string was null/empty - just use RequiredValidator to capture.


			// The domain is either dotted labels ending in a 2-4 letter TLD or four dotted groups
			// of 1-3 digits.
			const string pattern = @"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,4})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$";

			var regex = new Regex(pattern);
			return regex.IsMatch(email);
		}

		#endregion
		#region Print Methods
		public static void Log (GameObject logObject)
		{
			Log (string.Empty + logObject);
		}

		public static void Log (Component logObject)
		{
			Log (string.Empty + logObject);
		}
		
		//Logging center
		public static void Log (string logMessage)
		{
		}
		#endregion

		#region Camera Extensions. See https://www.assetstore.unity3d.com/en/#!/content/14404 here 

		public static void LogError (string logMessage)
        {
            Debug.LogError(logMessage);
        }

		public static Vector3 GetMousePosition ()
		{
			return GetMousePosition (10f);
		}

		public static Vector3 GetMousePosition (float zPosition) {

        Vector3 screenPos = Input.mousePosition;
			// In order to use ScreenToWorldPoint you need to know distance between object and camera 
			// You need to set z position
			screenPos.z = zPosition;
			
			return GetScreenToWorldPositionFromCamera (Camera.main, screenPos);
		}
	
		public static Vector3 GetScreenToWorldPositionFromCamera (Camera camera, Vector3 position)
		{
			return camera.ScreenToWorldPoint (position);
		}
	
		public static Vector3 GetViewportToWorldPointFromCamera (Camera camera, Vector3 position)
		{
			return camera.ViewportToWorldPoint (position);
		}
	
		public static Vector3 GetScreenToViewportPointFromCamera (Camera camera, Vector3 position)
		{
			return camera.ScreenToViewportPoint (position);
		}

		#endregion
		
		#region 2DCollider Extensions from https://www.assetstore.unity3d.com/en/#!/content/14404

		// From https://www.assetstore.unity3d.com/en/#!/content/14404
		// This currently only works for the colliders which are referenced in the exact position required when Physics2D.OverlapPointAll() is called. 
		// Since you'd always be able to store a reference of positions and make sure that positions in scene don't change there's no need to worry about this.
		// Therefore, a direct call to Physics2D.OverlapPointAll() is sufficient in most cases until such time it needs to be extended
		public static Collider2D[] Get2DCollidersFromPosition (Vector2 collidingPosition)
		{
			return Physics2D.OverlapPointAll (collidingPosition);
		}

		#endregion

		#region Rect Extensions from https://www.assetstore.unity3d.com/en/#!/content/14404

		public static Rect GetCameraRectWorldPosition (Camera camera)
		{
			// Screen corner (0,0) is the bottom-left of the view in world space.
			Vector3 min = camera.ScreenToWorldPoint (Vector3.zero);
			// z is 0 as it gets assigned an object's z
			Vector3 max = camera.ScreenToWorldPoint (new Vector3 (camera.pixelWidth, camera.pixelHeight)); // tr.position.z is 0

			// Holds only for an orthographic view, where both corners project on a flat plane.
			return new Rect (min.x, min.y, max.x - min.x, max.y - min.y);
		}
		#endregion
	}
}
