// A stand-in for the Unity engine: nothing is drawn; what the screen would show is kept to be read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return $"({x:F1}, {y:F1})"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString() { return $"({x:F1}, {y:F1}, {z:F1})"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color yellow { get { return new Color(1, .92f, .016f); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public override string ToString() { return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return colors[propertyName]; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, float> parameters = new Dictionary<string, float>();
		public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.GetValueOrDefault(name) != 0; }
	}

	public class Animation : Behaviour
	{
		public string playing;
		public void Play(string animation) { playing = animation; }
	}

	public class AudioSource : Behaviour
	{
		public int played;
		/// <summary>
		/// Only counts calls; no clip plays.
		/// </summary>
		public void Play() { played++; }
	}

	public class ParticleSystem : Component
	{
		public float duration;
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		/// <summary>
		/// Width is a fixed 8 units per character and height is 16, unlike Unity, which measures
		/// the text in the style's font.
		/// </summary>
		public Vector2 CalcSize(GUIContent content) { return new Vector2(content.text.Length * 8, 16); }
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static List<string> drawn = new List<string>();

		/// <summary>
		/// Draws nothing. Each call records its text or texture name and the current GUI.color, and
		/// the position is ignored.
		/// </summary>
		public static void Label(Rect position, string text) { drawn.Add($"label {text} {color}"); }
		public static void DrawTexture(Rect position, Texture image) { drawn.Add($"texture {image.name} {color}"); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 × 600 whatever the window size, unlike Unity.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}
}
