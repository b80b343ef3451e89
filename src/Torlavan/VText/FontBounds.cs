/*
 * Holds a rectangle's extent as separate minimum and maximum X and Y floats.
 */
#pragma warning disable  429
using UnityEngine;

namespace Torlavan.VText {
	public struct FontBounds {
		#region fields

		public float minX;
		public float maxX;
		public float minY;
		public float maxY;

		#endregion
	}
}
