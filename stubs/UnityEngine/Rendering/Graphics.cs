// Stand-in of the Unity engine (UnityEngine): Graphics, GL, QualitySettings, RenderSettings, lights, lightmaps,
// projectors and fonts: blank, they keep the values set on them.
namespace UnityEngine
{
	public sealed partial class Graphics
	{
		public static RenderBuffer activeColorBuffer { get { return new RenderBuffer(); } }
		public static RenderBuffer activeDepthBuffer { get { return new RenderBuffer(); } }
		/// <summary>
		/// Copies nothing here; Unity draws source into dest, through the material when one is
		/// given.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
		public static void Blit(Texture source, Material mat) { }
		public static void Blit(Texture source, Material mat, int pass) { }
		public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
		public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
		public static void SetRenderTarget(RenderBuffer colorBuffer, RenderBuffer depthBuffer) { }
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
		public static void DrawTexture(Rect screenRect, Texture texture) { }
	}

	public partial struct RenderBuffer { }

	public sealed partial class GL
	{
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void LoadIdentity() { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor, float depth) { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex3(float x, float y, float z) { }
		public static void TexCoord2(float x, float y) { }
		public static void Color(Color c) { }
	}

	public sealed partial class QualitySettings
	{
		/// <summary>
		/// The level starts at 2 and SetQualityLevel stores any index as given; unlike Unity, no
		/// other setting in this class changes with it.
		/// </summary>
		static int s_Level = 2;
		public static BlendWeights blendWeights { get; set; } = BlendWeights.FourBones;
		public static int vSyncCount { get; set; }
		public static int antiAliasing { get; set; }
		public static int pixelLightCount { get; set; } = 4;
		public static float shadowDistance { get; set; } = 40f;
		public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
		public static int masterTextureLimit { get; set; }
		public static AnisotropicFiltering anisotropicFiltering { get; set; }
		public static float lodBias { get; set; } = 1f;
		public static int maximumLODLevel { get; set; }
		/// <summary>
		/// A fixed list of six names here; Unity lists the quality levels set in the project.
		/// </summary>
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { s_Level = index; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = index; }
	}

	public enum BlendWeights
	{
		OneBone = 1,
		TwoBones = 2,
		FourBones = 4
	}

	public enum ShadowQuality
	{
		Disable = 0,
		HardOnly = 1,
		All = 2
	}

	public enum AnisotropicFiltering
	{
		Disable = 0,
		Enable = 1,
		ForceEnable = 2
	}

	public sealed partial class RenderSettings : Object
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static float ambientIntensity { get; set; } = 1f;
		public static float haloStrength { get; set; } = 0.5f;
		public static float flareStrength { get; set; } = 1f;
		public static float flareFadeSpeed { get; set; } = 3f;
		public static Material skybox { get; set; }
	}

	public enum FogMode
	{
		Linear = 1,
		Exponential = 2,
		ExponentialSquared = 3
	}

	public sealed partial class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public LightShadows shadows { get; set; }
		public int cullingMask { get; set; } = -1;
	}

	public enum LightType
	{
		Spot = 0,
		Directional = 1,
		Point = 2,
		Area = 3
	}

	public enum LightShadows
	{
		None = 0,
		Hard = 1,
		Soft = 2
	}

	public sealed partial class LightmapData
	{
		public Texture2D lightmapColor { get; set; }
		public Texture2D lightmapDir { get; set; }
		public Texture2D lightmapFar { get { return lightmapColor; } set { lightmapColor = value; } }
		public Texture2D lightmapNear { get { return lightmapDir; } set { lightmapDir = value; } }
	}

	public sealed partial class LightmapSettings : Object
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
		public static LightmapsMode lightmapsMode { get; set; }
	}

	public enum LightmapsMode
	{
		NonDirectional = 0,
		CombinedDirectional = 1
	}

	public sealed partial class Projector : Behaviour
	{
		public float nearClipPlane { get; set; } = 0.1f;
		public float farClipPlane { get; set; } = 100f;
		public float fieldOfView { get; set; } = 60f;
		public float aspectRatio { get; set; } = 1f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 10f;
		public int ignoreLayers { get; set; }
		public Material material { get; set; }
	}

	public sealed partial class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
		public Material material { get; set; }
		/// <summary>
		/// Always true here; Unity reports true only for dynamic fonts.
		/// </summary>
		public bool dynamic { get { return true; } }
		public int fontSize { get; set; } = 16;
		public string[] fontNames { get; set; } = new string[0];
		/// <summary>
		/// Raised only when RaiseRebuilt is called, as RequestCharactersInTexture does nothing
		/// here; Unity raises it when it rebuilds a dynamic font's texture.
		/// </summary>
		public static event System.Action<Font> textureRebuilt;
		public void RequestCharactersInTexture(string characters) { }
		public void RequestCharactersInTexture(string characters, int size) { }
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
		public bool HasCharacter(char c) { return true; }
		/// <summary>
		/// Always succeeds with made-up metrics: advance is half the size, so size 16 gives 8, and
		/// the glyph box is advance by size with zero UVs; Unity reads them from the font texture
		/// and fails for characters not in it.
		/// </summary>
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
		{
			info = new CharacterInfo();
			info.index = ch;
			info.size = size;
			info.style = style;
			info.advance = size / 2;
			return true;
		}
		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }
		public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, fontSize, FontStyle.Normal); }
		internal static void RaiseRebuilt(Font f) { if (textureRebuilt != null) textureRebuilt(f); }
	}

	public partial struct CharacterInfo
	{
		public int index;
		public int size;
		public FontStyle style;
		public int advance;
		public int glyphWidth { get { return advance; } }
		public int glyphHeight { get { return size; } }
		public int minX { get { return 0; } }
		public int maxX { get { return advance; } }
		public int minY { get { return 0; } }
		public int maxY { get { return size; } }
		public Vector2 uvBottomLeft { get { return Vector2.zero; } }
		public Vector2 uvBottomRight { get { return Vector2.zero; } }
		public Vector2 uvTopLeft { get { return Vector2.zero; } }
		public Vector2 uvTopRight { get { return Vector2.zero; } }
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}
}
