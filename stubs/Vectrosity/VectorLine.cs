/*
 * Stand-in for Vectrosity's line drawing (Vectrosity), which this project does not rebuild. A line
 * keeps its points; there is no renderer here to draw it with.
 */
using UnityEngine;

namespace Vectrosity {

	public enum LineType { Continuous }

	public class VectorLine {
		public int maxDrawIndex;
		string name;
		Vector3[] points;

		public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType) {
			this.name = name;
			this.points = points;
			maxDrawIndex = points.Length - 1;
		}

		/// <summary>Draws the points up to maxDrawIndex; nothing is drawn here.</summary>
		public void Draw() {
		}

		/// <summary>Picks the camera that lines are drawn for; there is only one here.</summary>
		public static void SetCamera() {
		}
	}
}
