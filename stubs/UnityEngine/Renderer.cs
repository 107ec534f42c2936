// Stand-in for UnityEngine's Renderer and Material: visibility, and materials that hold named colours and a texture offset (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material[] assigned = new Material[0];
		bool ownsMaterials;

		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { materials = new[] { value }; }
		}

		// The first read gives this renderer its own copies, so changing them leaves other renderers alone.
		public Material[] materials
		{
			get
			{
				if (!ownsMaterials)
				{
					assigned = Array.ConvertAll(assigned, m => m == null ? null : new Material(m));
					ownsMaterials = true;
				}
				return assigned;
			}
			set { assigned = value; ownsMaterials = false; }
		}

		internal override void AfterCopy()
		{
			ownsMaterials = false;
		}
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Vector2 mainTextureOffset { get; set; }

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			mainTextureOffset = source.mainTextureOffset;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			colors.TryGetValue(propertyName, out c);
			return c;
		}

		public void SetColor(string propertyName, Color value)
		{
			colors[propertyName] = value;
		}
	}
}
