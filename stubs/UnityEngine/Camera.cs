// Stand-in for UnityEngine's Camera: a perspective projection from the transform's pose, the viewport rect and the Screen size.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0, 0, 1, 1);
		float near = 0.3f, far = 1000f;
		Matrix4x4 customProjection;
		bool hasCustomProjection;

		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (hasCustomProjection)
					return customProjection;
				return Matrix4x4.Perspective(fieldOfView, rect.width * Screen.width / (rect.height * Screen.height), near, far);
			}
			set { customProjection = value; hasCustomProjection = true; }
		}

		public void ResetProjectionMatrix()
		{
			hasCustomProjection = false;
		}

		// Viewport x and y are 0..1 across the camera's rect; z is the depth along the camera's forward axis.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector3 ndc = projectionMatrix.MultiplyPoint(new Vector3(local.x, local.y, -local.z));
			return new Vector3((ndc.x + 1) / 2, (ndc.y + 1) / 2, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
		}

		// position.z is the depth in front of the camera at which the world point is taken.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float vx = (position.x / Screen.width - rect.x) / rect.width;
			float vy = (position.y / Screen.height - rect.y) / rect.height;
			Vector3 view = projectionMatrix.inverse.MultiplyPoint(new Vector3(vx * 2 - 1, vy * 2 - 1, 0));
			Vector3 local = new Vector3(view.x, view.y, -view.z) * (position.z / -view.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, near));
			return new Ray(origin, origin - transform.position);
		}
	}
}
