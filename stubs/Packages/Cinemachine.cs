// Replacement for the Cinemachine package: virtual cameras with priority and targets, and a target group.
using System.Collections.Generic;
using UnityEngine;

namespace Cinemachine
{
    /// <summary>
    /// The live camera is the active one of highest Priority.
    /// </summary>
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public int Priority = 10;
        public Transform m_Follow;
        public Transform m_LookAt;

        public static CinemachineVirtualCamera Live()
        {
            CinemachineVirtualCamera best = null;
            foreach (CinemachineVirtualCamera cam in FindObjectsOfType<CinemachineVirtualCamera>())
            {
                if (cam.isActiveAndEnabled && (best == null || cam.Priority > best.Priority)) best = cam;
            }
            return best;
        }
    }

    public class CinemachineTargetGroup : MonoBehaviour
    {
        [System.Serializable]
        public struct Target
        {
            public Transform target;
            public float weight;
            public float radius;
        }

        public List<Target> m_Targets = new List<Target>();

        public void AddMember(Transform t, float weight, float radius)
        {
            m_Targets.Add(new Target { target = t, weight = weight, radius = radius });
        }

        public void RemoveMember(Transform t)
        {
            m_Targets.RemoveAll(m => m.target == t);
        }
    }
}
