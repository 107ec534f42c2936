// Stand-in for UnityEngine's Screen: a 1024 x 768 landscape screen whose values the host may change.
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Portrait,
		LandscapeLeft
	}

	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}
}
