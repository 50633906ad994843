/*
 * Declares only a ray, a raycast hit and a text reference, with no behaviour.
 */
using UnityEngine;
using Prime31;

	public class TapjoyPersistentObject : MonoBehaviour
	{
		Ray ray;
		RaycastHit rayCastHit;
		
		public TextMesh getTapPointsText;
	}
