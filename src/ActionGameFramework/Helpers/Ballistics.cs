using UnityEngine;

namespace ActionGameFramework.Helpers {
    /// <summary>
    /// Aiming math for linear and arcing projectiles.
    /// </summary>
    public static class Ballistics {
        /// <summary>
        /// A point that leads a moving target: the flight time to the current estimate moves the
        /// target along its velocity, repeated precision times.
        /// </summary>
        public static Vector3 CalculateLinearLeadingTargetPoint(Vector3 firePosition, Vector3 targetPosition, Vector3 targetVelocity, float launchSpeed, float acceleration, int precision = 2) {
            Vector3 target = targetPosition;
            for (int i = 0; i < precision; i++) {
                float time = CalculateLinearFlightTime((target - firePosition).magnitude, launchSpeed, acceleration);
                target = targetPosition + targetVelocity * time;
            }
            return target;
        }

        /// <summary>
        /// Solves distance = speed * t + acceleration * t * t / 2 for t; 0 when it cannot be covered.
        /// </summary>
        public static float CalculateLinearFlightTime(float distance, float launchSpeed, float acceleration) {
            if (Mathf.Abs(acceleration) < 0.0001f) {
                return launchSpeed > 0 ? distance / launchSpeed : 0;
            }
            float discriminant = launchSpeed * launchSpeed + 2 * acceleration * distance;
            return discriminant < 0 ? 0 : (Mathf.Sqrt(discriminant) - launchSpeed) / acceleration;
        }

        /// <summary>
        /// The launch velocity of the given speed whose arc under gravity meets target; high picks
        /// the steeper of the two arcs. False when the target is out of reach.
        /// </summary>
        public static bool CalculateBallisticVelocity(Vector3 start, Vector3 target, float launchSpeed, float gravity, bool high, out Vector3 velocity) {
            velocity = Vector3.zero;
            Vector3 flat = new Vector3(target.x - start.x, 0, target.z - start.z);
            float x = flat.magnitude;
            float y = target.y - start.y;
            float v2 = launchSpeed * launchSpeed;
            float discriminant = v2 * v2 - gravity * (gravity * x * x + 2 * y * v2);
            if (x < 0.0001f || discriminant < 0) {
                return false;
            }
            float root = Mathf.Sqrt(discriminant);
            float angle = Mathf.Atan((v2 + (high ? root : -root)) / (gravity * x));
            velocity = flat / x * (launchSpeed * Mathf.Cos(angle)) + Vector3.up * (launchSpeed * Mathf.Sin(angle));
            return true;
        }

        /// <summary>
        /// The launch velocity at the given elevation (degrees) whose arc meets target. False when
        /// that angle cannot reach it.
        /// </summary>
        public static bool CalculateBallisticVelocityFromAngle(Vector3 start, Vector3 target, float angle, float gravity, out Vector3 velocity) {
            velocity = Vector3.zero;
            Vector3 flat = new Vector3(target.x - start.x, 0, target.z - start.z);
            float x = flat.magnitude;
            float radians = angle * Mathf.Deg2Rad;
            float cos = Mathf.Cos(radians);
            float denominator = 2 * cos * cos * (x * Mathf.Tan(radians) - (target.y - start.y));
            if (x < 0.0001f || denominator <= 0) {
                return false;
            }
            float speed = Mathf.Sqrt(gravity * x * x / denominator);
            velocity = flat / x * (speed * cos) + Vector3.up * (speed * Mathf.Sin(radians));
            return true;
        }
    }
}
