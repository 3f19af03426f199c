// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material material;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer { }

	public class MeshRenderer : Renderer { }

	public class ParticleSystemRenderer : Renderer { }

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}
}
