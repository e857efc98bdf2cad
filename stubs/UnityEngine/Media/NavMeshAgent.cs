// Stand-in for UnityEngine.AI's NavMeshAgent: walks its object straight toward the destination at its speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        bool hasPath;
        Vector3 target;

        public float speed { get; set; } = 3.5f;
        // The body stands this high above the destination point (the floor) when it arrives.
        public float baseOffset { get; set; }
        public Vector3 destination { get => hasPath ? target : transform.position; set => SetDestination(value); }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            this.target = target;
            return hasPath = true;
        }

        void Update()
        {
            if (hasPath)
                transform.position = Vector3.MoveTowards(transform.position, target + Vector3.up * baseOffset, speed * Time.deltaTime);
        }

        void OnDisable() => hasPath = false;
    }
}
