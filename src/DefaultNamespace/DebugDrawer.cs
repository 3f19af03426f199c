/*
 * Editor helpers that draw 2D shapes as Scene view debug lines lasting the given duration. DrawX
 * draws two crossing diagonals, and DrawCircle joins points around a circle with straight
 * segments.
 */
using UnityEngine;
namespace DefaultNamespace
{
    public static class DebugDrawer
    {
        /// <summary>
        /// Each arm reaches size along both axes, so a diagonal is 2·size·√2 long.
        /// </summary>
        public static void DrawX(Vector2 position, float size, Color color, float duration) {
            Debug.DrawLine(position + new Vector2(-size, -size), position + new Vector2(size, size), color, duration);
            Debug.DrawLine(position + new Vector2(-size, size), position + new Vector2(size, -size), color, duration);
        }
        public static void DrawCircle( Vector2 position, float radius, Color color, float duration, int segments = 100 ) {
            Vector2 lastStep = Vector2.right;
            // For example, 100 segments gives 3.6° per step, and the last segment lands on 360° to
            // close the circle where Vector2.right started it.
            float stepSize = 360f / segments;
            for ( int segment = 1; segment <= segments; segment++ ) {
                Vector2 nextStep = new Vector2( Mathf.Cos( segment * stepSize * Mathf.Deg2Rad ), Mathf.Sin( segment * stepSize * Mathf.Deg2Rad ) );
                Debug.DrawLine( position + lastStep * radius, position + nextStep * radius, color, duration );
                lastStep = nextStep;
            }
        }
    }
}
