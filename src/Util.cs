/*
 * Helpers shared by the scripts: colours from 0xRRGGBBAA, rotation and bounds of game objects, and
 * the angle, distance and polar conversions that Startup's aiming uses in double precision.
 */
using System;
using UnityEngine;

public static class Util {

	public static Color UIntToColor(uint color) {
		return new Color((color >> 24 & 0xFF) / 255f, (color >> 16 & 0xFF) / 255f, (color >> 8 & 0xFF) / 255f, (color & 0xFF) / 255f);
	}

	/// <summary>Sets the z rotation in degrees, keeping x and y.</summary>
	public static void rotate(GameObject go, float degrees) {
		Vector3 angles = go.transform.localEulerAngles;
		go.transform.localEulerAngles = new Vector3(angles.x, angles.y, degrees);
	}

	/// <summary>The world bounds of the renderers of the object and its active children.</summary>
	public static Bounds getBounds(GameObject go) {
		Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
		if (renderers.Length == 0) {
			return new Bounds(go.transform.position, Vector3.zero);
		}
		Bounds bounds = renderers[0].bounds;
		foreach (Renderer r in renderers) {
			bounds.Encapsulate(r.bounds);
		}
		return bounds;
	}

	public static double coordsToAngle(double x1, double y1, double x2, double y2) {
		return Math.Atan2(y1 - y2, x1 - x2);
	}

	public static double coordsToDistance(double x1, double y1, double x2, double y2) {
		double x = x1 - x2;
		double y = y1 - y2;
		return Math.Sqrt(x * x + y * y);
	}

	public static double toDegrees(double radians) {
		return radians * 180 / Math.PI;
	}

	public static double toRadians(double degrees) {
		return degrees * Math.PI / 180;
	}

	public static double clamp(double min, double max, double value) {
		return Math.Max(min, Math.Min(max, value));
	}

	public static Vector2 polarToCartesian(double angle, double radius) {
		return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
	}

	public static double lerp(double a, double b, double t) {
		return a + (b - a) * t;
	}

	/// <summary>Sets the alpha of the object's sprite.</summary>
	public static void setAlpha(GameObject go, float alpha) {
		tk2dSprite sprite = go.GetComponent<tk2dSprite>();
		Color color = sprite.color;
		color.a = alpha;
		sprite.color = color;
	}
}
