// Stand-in for UnityEngine's Gizmos: editor-only drawing, which draws nothing here.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}
}
