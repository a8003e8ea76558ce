// Stand-in for the Unity engine (UnityEngine): audio and animation components. They keep their state and play
// nothing. Plain replacement so the game's scripts run outside Unity.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        private string lastTrigger;

        public float speed { get; set; } = 1f;

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(lastTrigger);
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state != null && (name == state || name.EndsWith("." + state, System.StringComparison.Ordinal));
        }
    }
}
