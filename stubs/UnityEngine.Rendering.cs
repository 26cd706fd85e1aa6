// Stand-in for the Unity engine's rendering: renderers, shaders, materials, textures and cameras.
// Unity is a host program and is not rebuilt here: there are no shader assets and no renderer.
// Shader.Find finds a shader of any name and every shader is supported; Camera.Render draws no mesh
// and only clears its target to the background colour. Textures hold real pixel arrays, so
// SetPixels, ReadPixels and GetPixel move real pixels.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Built-in primitive meshes.
	/// </summary>
	public enum PrimitiveType
	{
		/// <summary>
		/// A unit cube.
		/// </summary>
		Cube,

		/// <summary>
		/// A 10 by 10 plane.
		/// </summary>
		Plane,

		/// <summary>
		/// A unit quad.
		/// </summary>
		Quad
	}

	/// <summary>
	/// Texture pixel formats.
	/// </summary>
	public enum TextureFormat
	{
		/// <summary>
		/// 8 bits each of red, green and blue.
		/// </summary>
		RGB24
	}

	/// <summary>
	/// Texture filtering.
	/// </summary>
	public enum FilterMode
	{
		/// <summary>
		/// Nearest pixel.
		/// </summary>
		Point
	}

	/// <summary>
	/// Render texture pixel formats.
	/// </summary>
	public enum RenderTextureFormat
	{
		/// <summary>
		/// 8 bits each of alpha, red, green and blue.
		/// </summary>
		ARGB32
	}

	/// <summary>
	/// Colour space of a render texture.
	/// </summary>
	public enum RenderTextureReadWrite
	{
		/// <summary>
		/// The project's colour space.
		/// </summary>
		Default
	}

	/// <summary>
	/// How a camera clears its target.
	/// </summary>
	public enum CameraClearFlags
	{
		/// <summary>
		/// To the background colour.
		/// </summary>
		SolidColor
	}

	/// <summary>
	/// Rendering paths.
	/// </summary>
	public enum RenderingPath
	{
		/// <summary>
		/// Forward rendering.
		/// </summary>
		Forward
	}

	/// <summary>
	/// A shader, found by name.
	/// </summary>
	public sealed class Shader : Object
	{
		/// <summary>
		/// A shader of the given name; any name is found.
		/// </summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}

		/// <summary>
		/// Always true.
		/// </summary>
		public bool isSupported
		{
			get { return true; }
		}
	}

	/// <summary>
	/// A shader and its texture.
	/// </summary>
	public sealed class Material : Object
	{
		/// <summary>
		/// Makes a material of the given shader.
		/// </summary>
		public Material(Shader shader)
		{
			this.shader = shader;
		}

		/// <summary>
		/// The material's shader.
		/// </summary>
		public Shader shader;

		/// <summary>
		/// The material's main texture.
		/// </summary>
		public Texture mainTexture;
	}

	/// <summary>
	/// Base class of textures: a pixel array, filled from the bottom row.
	/// </summary>
	public class Texture : Object
	{
		internal readonly int width;
		internal readonly Color[] pixels;

		internal Texture(int width, int height)
		{
			this.width = width;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// How the texture is filtered.
		/// </summary>
		public FilterMode filterMode;
	}

	/// <summary>
	/// A texture that scripts read and write.
	/// </summary>
	public sealed class Texture2D : Texture
	{
		/// <summary>
		/// Makes a texture of the given size.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : base(width, height)
		{
		}

		/// <summary>
		/// Sets all pixels, from the bottom row up.
		/// </summary>
		public void SetPixels(Color[] colors, int miplevel)
		{
			colors.CopyTo(pixels, 0);
		}

		/// <summary>
		/// Uploads the pixels to the GPU; there is none here.
		/// </summary>
		public void Apply()
		{
		}

		/// <summary>
		/// Copies a rectangle of the active render texture's pixels into this texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			RenderTexture from = RenderTexture.active;
			for (int y = 0; y < (int)source.height; y++)
			{
				for (int x = 0; x < (int)source.width; x++)
				{
					pixels[(destY + y) * width + destX + x] = from.pixels[((int)source.y + y) * from.width + (int)source.x + x];
				}
			}
		}

		/// <summary>
		/// The pixel at x, y, counted from the bottom left.
		/// </summary>
		public Color GetPixel(int x, int y)
		{
			return pixels[y * width + x];
		}
	}

	/// <summary>
	/// A texture that a camera renders into.
	/// </summary>
	public sealed class RenderTexture : Texture
	{
		private bool created;

		/// <summary>
		/// Makes a render texture of the given size.
		/// </summary>
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : base(width, height)
		{
		}

		/// <summary>
		/// The render texture that ReadPixels reads.
		/// </summary>
		public static RenderTexture active;

		/// <summary>
		/// Whether mipmaps are made after rendering.
		/// </summary>
		public bool autoGenerateMips;

		/// <summary>
		/// Creates the texture on the GPU.
		/// </summary>
		public bool Create()
		{
			created = true;
			return true;
		}

		/// <summary>
		/// Whether Create has been called since the last Release.
		/// </summary>
		public bool IsCreated()
		{
			return created;
		}

		/// <summary>
		/// Tells the GPU its contents may be dropped.
		/// </summary>
		public void DiscardContents()
		{
		}

		/// <summary>
		/// Frees the texture on the GPU.
		/// </summary>
		public void Release()
		{
			created = false;
		}
	}

	/// <summary>
	/// Base class of what draws a mesh.
	/// </summary>
	public class Renderer : Component
	{
		/// <summary>
		/// Whether the mesh is drawn.
		/// </summary>
		public bool enabled = true;

		/// <summary>
		/// The material drawn with.
		/// </summary>
		public Material sharedMaterial;

		/// <summary>
		/// Whether the mesh casts shadows.
		/// </summary>
		public Rendering.ShadowCastingMode shadowCastingMode;

		/// <summary>
		/// Whether the mesh receives shadows.
		/// </summary>
		public bool receiveShadows = true;
	}

	/// <summary>
	/// Draws the mesh of a MeshFilter.
	/// </summary>
	public sealed class MeshRenderer : Renderer
	{
	}

	/// <summary>
	/// Holds a mesh.
	/// </summary>
	public sealed class MeshFilter : Component
	{
	}

	/// <summary>
	/// A camera. There is no renderer: Render draws no mesh and only clears the target.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		/// <summary>
		/// How the target is cleared.
		/// </summary>
		public CameraClearFlags clearFlags;

		/// <summary>
		/// The colour the target is cleared to.
		/// </summary>
		public Color backgroundColor;

		/// <summary>
		/// Whether the projection is orthographic.
		/// </summary>
		public bool orthographic;

		/// <summary>
		/// Half the view's height when orthographic.
		/// </summary>
		public float orthographicSize;

		/// <summary>
		/// The near clip distance.
		/// </summary>
		public float nearClipPlane;

		/// <summary>
		/// The far clip distance.
		/// </summary>
		public float farClipPlane;

		/// <summary>
		/// The camera's order among cameras.
		/// </summary>
		public float depth;

		/// <summary>
		/// The rendering path.
		/// </summary>
		public RenderingPath renderingPath;

		/// <summary>
		/// Whether occlusion culling is used.
		/// </summary>
		public bool useOcclusionCulling;

		/// <summary>
		/// Whether HDR is allowed.
		/// </summary>
		public bool allowHDR;

		/// <summary>
		/// Whether MSAA is allowed.
		/// </summary>
		public bool allowMSAA;

		/// <summary>
		/// The render texture drawn into.
		/// </summary>
		public RenderTexture targetTexture;

		/// <summary>
		/// Renders now: clears the target to the background colour and draws no mesh.
		/// </summary>
		public void Render()
		{
			if (targetTexture != null && clearFlags == CameraClearFlags.SolidColor)
				Array.Fill(targetTexture.pixels, backgroundColor);
		}
	}
}

namespace UnityEngine.Rendering
{
	/// <summary>
	/// How a renderer casts shadows.
	/// </summary>
	public enum ShadowCastingMode
	{
		/// <summary>
		/// No shadows.
		/// </summary>
		Off
	}
}
