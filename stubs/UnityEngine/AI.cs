// Stand-in for the Unity engine (UnityEngine.AI): NavMeshAgent, which here moves its object in a straight line
// towards its destination and turns it to face the way it moves. Plain replacement so the game's scripts run outside Unity.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3 target;
        private bool hasTarget;

        public float speed { get; set; } = 3.5f;

        public bool autoBraking { get; set; } = true;

        public Vector3 destination
        {
            get
            {
                return hasTarget ? target : transform.position;
            }
            set
            {
                target = value;
                hasTarget = true;
            }
        }

        internal void Move(float deltaTime)
        {
            if (!hasTarget)
            {
                return;
            }
            Vector3 from = transform.position;
            Vector3 to = Vector3.MoveTowards(from, target, speed * deltaTime);
            Vector3 direction = to - from;
            direction.y = 0f;
            if (direction.sqrMagnitude > 1e-10f)
            {
                transform.rotation = Quaternion.LookRotation(direction);
            }
            transform.position = to;
        }
    }
}
