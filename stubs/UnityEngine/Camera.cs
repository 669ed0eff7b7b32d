// Stand-in for the engine's Camera. Nothing is drawn, but the camera maps points between the
// world and the screen (Screen.width x Screen.height pixels, origin bottom-left) through its
// transform and its projection, as the engine does: orthographic (orthographicSize is half the
// view's height in world units), or a projectionMatrix the game sets.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// A camera the scene would have held stands in as orthographic (the game's cameras draw
		// its 2D menus and HUD), with the engine's default size.
		private float _orthographicSize = 5f;
		private float _nearClipPlane = 0.3f;
		private float _farClipPlane = 1000f;
		private Color _backgroundColor = new Color(0.192157f, 0.3019608f, 0.4745098f, 0f);
		private bool _customProjection;
		private Matrix4x4 _projection;

		public Camera() { }

		public float orthographicSize
		{
			get { return _orthographicSize; }
			set { _orthographicSize = value; }
		}

		public Color backgroundColor
		{
			get { return _backgroundColor; }
			set { _backgroundColor = value; }
		}

		private int pixelWidth { get { return Screen.width; } }

		private int pixelHeight { get { return Screen.height; } }

		private float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		// The projection in use: the one the game set, else the orthographic one.
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (_customProjection) return _projection;
				float h = _orthographicSize;
				float w = h * aspect;
				return Matrix4x4.Ortho(-w, w, -h, h, _nearClipPlane, _farClipPlane);
			}
			set
			{
				_projection = value;
				_customProjection = true;
			}
		}

		// World to camera space: the camera sits at the origin looking down -Z.
		private Matrix4x4 worldToCameraMatrix
		{
			get
			{
				Matrix4x4 camToWorld = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
				return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * camToWorld.inverse;
			}
		}

		private Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

		// x, y in pixels; z is the distance in front of the camera in world units.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 view = worldToCameraMatrix.MultiplyPoint3x4(position);
			Vector4 clip = projectionMatrix * new Vector4(view.x, view.y, view.z, 1f);
			float w = clip.w;
			if (w == 0f) w = 1e-7f;
			float ndcX = clip.x / w;
			float ndcY = clip.y / w;
			return new Vector3((ndcX + 1f) * 0.5f * pixelWidth, (ndcY + 1f) * 0.5f * pixelHeight, -view.z);
		}

		// z is the distance in front of the camera: the point on that pixel's ray at that depth.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			double nx = pixelWidth > 0 ? position.x / pixelWidth * 2.0 - 1.0 : 0.0;
			double ny = pixelHeight > 0 ? position.y / pixelHeight * 2.0 - 1.0 : 0.0;
			Matrix4x4 p = projectionMatrix;
			double vz = -position.z;
			// clip.x / clip.w = nx and clip.y / clip.w = ny, solved for the camera-space x and y.
			double a00 = p.m00 - nx * p.m30, a01 = p.m01 - nx * p.m31;
			double a10 = p.m10 - ny * p.m30, a11 = p.m11 - ny * p.m31;
			double b0 = nx * (p.m32 * vz + p.m33) - p.m02 * vz - p.m03;
			double b1 = ny * (p.m32 * vz + p.m33) - p.m12 * vz - p.m13;
			double det = a00 * a11 - a01 * a10;
			double vx = 0.0, vy = 0.0;
			if (det != 0.0)
			{
				vx = (b0 * a11 - a01 * b1) / det;
				vy = (a00 * b1 - b0 * a10) / det;
			}
			return cameraToWorldMatrix.MultiplyPoint3x4(new Vector3((float)vx, (float)vy, (float)vz));
		}

	}
}
