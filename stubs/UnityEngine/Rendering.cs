// Stand-in for the Unity engine (UnityEngine): Screen, Camera, Renderer, ParticleSystem, Font as plain state (nothing is drawn). Written for this project's callers; no renderer, no sound output.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		[System.NonSerialized] bool playing;
		public bool isPlaying => playing;
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public sealed class Font : Object
	{
		readonly HashSet<char> characters = new HashSet<char>();
		public Font(string name) { this.name = name; }
		public void RequestCharactersInTexture(string characters) => this.characters.UnionWith(characters);
		public bool HasCharacter(char c) => characters.Contains(c);
	}
}
