// Stand-in for the ProCamera2D camera plug-in (not the plug-in): it keeps the follow smoothness, the
// last shake and the rails' targets; there is no camera to move.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        public float HorizontalFollowSmoothness = 0.15f;
        public float VerticalFollowSmoothness = 0.15f;
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        public Vector2 lastStrength { get; private set; }

        public void Shake(float duration, Vector2 strength, int vibrato, float randomness, float initialAngle) { lastStrength = strength; }
    }

    public class ProCamera2DRails : MonoBehaviour
    {
        public readonly List<Transform> targets = new List<Transform>();

        public void AddRailsTarget(Transform target, float targetInfluence, float targetOffset) { targets.Add(target); }
    }
}
