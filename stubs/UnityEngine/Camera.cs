// Stand-in for the Unity engine: Camera. Nothing is drawn; the camera gives a plain perspective
// projection between world and screen points (vertical fieldOfView, the screen's aspect).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> s_All = new List<Camera>();

        public Camera() { s_All.Add(this); }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                s_All.RemoveAll(c => c == null);
                foreach (Camera c in s_All)
                {
                    if (c.isActiveAndEnabled && !c.gameObject.m_asset && c.gameObject.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        float Focal { get { return 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Screen pixels (x, y) and, as z, the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float x = v.x * Focal / Aspect / v.z, y = v.y * Focal / v.z;
            return new Vector3((x + 1f) * 0.5f * Screen.width, (y + 1f) * 0.5f * Screen.height, v.z);
        }

        /// <summary>The ray from the near plane through a screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = position.x / Screen.width * 2f - 1f, y = position.y / Screen.height * 2f - 1f;
            Vector3 direction = transform.rotation * new Vector3(x * Aspect / Focal, y / Focal, 1f);
            return new Ray(transform.position + direction * nearClipPlane, direction);
        }
    }
}
