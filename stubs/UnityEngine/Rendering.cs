// Stand-in for the Unity engine (UnityEngine): Screen, ParticleSystem, Font as plain state (nothing is drawn). Written for this project's callers; no renderer, no sound output.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	// Keeps the characters asked for, as the font texture would.
	public sealed class Font : Object
	{
		readonly HashSet<char> characters = new HashSet<char>();
		public Font(string name) { this.name = name; }
		public void RequestCharactersInTexture(string characters) => this.characters.UnionWith(characters);
	}
}
