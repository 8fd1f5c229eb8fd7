// Stand-in for the engine's navigation (namespace UnityEngine.AI): no navigation mesh; the agent
// moves its object straight toward the destination at its speed while it has a path and is not
// stopped.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 velocity;
        Vector3 destination;

        public bool hasPath { get; private set; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath() { hasPath = false; velocity = Vector3.zero; }
        public void Stop() { isStopped = true; velocity = Vector3.zero; }
        public void Resume() => isStopped = false;

        internal override void EngineStep()
        {
            if (!hasPath || isStopped) return;
            Vector3 next = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            velocity = Time.deltaTime > 0 ? (next - transform.position) / Time.deltaTime : Vector3.zero;
            transform.position = next;
        }
    }
}
