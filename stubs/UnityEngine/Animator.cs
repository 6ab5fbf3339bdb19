// Stand-in for UnityEngine.Animator, Animation, AnimationClip, Motion and RuntimeAnimatorController (Unity engine): they record what was played; nothing moves.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: the state last played (its name, or its hash as text).</summary>
        public string PlayedState { get; private set; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { PlayedState = stateName; }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(stateNameHash.ToString(), layer, normalizedTime); }
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) { Play(stateName, layer, fixedTime); }
    }

    public class Animation : Behaviour
    {
        /// <summary>Stand-in only: the clip last played ("" for the default clip).</summary>
        public string PlayedClip { get; private set; }

        public bool Play() { return Play(""); }
        public bool Play(string animation) { PlayedClip = animation; return true; }
    }

    public class Motion : Object { }

    public class AnimationClip : Motion
    {
        public float length { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }
}
