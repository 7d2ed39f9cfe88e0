// Stand-in for the Unity engine's navigation (UnityEngine.AI) with a straight line: no nav mesh and
// no path finding. Host.Step moves each enabled agent straight toward its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        // 在地面上（y 不变）以 speed 直线走向目的地，并转向那边
        internal void Move(float deltaTime)
        {
            if (destination == null) return;
            Vector3 offset = destination.Value - transform.position;
            offset.y = 0;
            float distance = offset.magnitude;
            if (distance < 1e-4f) return;
            transform.position += offset * (Mathf.Min(speed * deltaTime, distance) / distance);
            transform.rotation = Quaternion.LookRotation(offset);
        }
    }
}
