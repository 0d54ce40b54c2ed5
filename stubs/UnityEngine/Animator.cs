// Stand-in for Unity's Animator (Mecanim): one layer ("Base Layer") whose states are the clips of the
// RuntimeAnimatorController, each named as its clip and lasting the clip's length. Without a controller or clips
// any state name is taken, lasting a second. Play enters a state by name or hash, the state's normalized time runs
// with scaled time times speed, the clip's events call their methods on the object as their time comes, parameters
// are kept by name, and entering a state calls OnStateEnter on the controller's behaviours. Transitions are not
// modelled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        /// <summary>The states, one per clip and named as it; the first is the default state. The host fills it.</summary>
        public List<AnimationClip> clips = new List<AnimationClip>();

        /// <summary>The state machine's behaviours; the host fills it.</summary>
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        private readonly int fullPath;
        private readonly int shortName;
        private readonly float normalized;
        private readonly float seconds;

        internal AnimatorStateInfo(int fullPath, int shortName, float normalized, float seconds)
        {
            this.fullPath = fullPath;
            this.shortName = shortName;
            this.normalized = normalized;
            this.seconds = seconds;
        }

        public int fullPathHash { get { return fullPath; } }

        /// <summary>The time in the state, 1 for each time through it.</summary>
        public float normalizedTime { get { return normalized; } }

        public float length { get { return seconds; } }

        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == fullPath || hash == shortName;
        }
    }

    public class Animator : Behaviour
    {
        private const string BaseLayer = "Base Layer.";
        private const float UnknownStateLength = 1f;

        /// <summary>The state names met so far, by the hash of the name and of its full path.</summary>
        private static readonly Dictionary<int, string> stateNames = new Dictionary<int, string>();

        private RuntimeAnimatorController controller;
        private float speedValue = 1f;
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        [NonSerialized] private bool inState;
        [NonSerialized] private int shortHash;
        [NonSerialized] private int fullHash;
        [NonSerialized] private float stateLength = UnknownStateLength;
        [NonSerialized] private float startTime;
        [NonSerialized] private float startNormalized;
        [NonSerialized] private AnimationClip clipPlaying;
        [NonSerialized] private float eventsDoneTo;

        /// <summary>Unity's hash of a state or parameter name: the CRC-32 of its UTF-8 bytes.</summary>
        public static int StringToHash(string name)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(name ?? "");
            int hash = (int)Crc32.Compute(bytes, 0, bytes.Length);
            stateNames[hash] = name != null && name.StartsWith(BaseLayer) ? name.Substring(BaseLayer.Length) : name;
            return hash;
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                controller = value;
                inState = false;
            }
        }

        public float speed
        {
            get { return speedValue; }
            set
            {
                if (inState)
                {
                    startNormalized = NormalizedTime();
                    startTime = Time.time;
                }
                speedValue = value;
            }
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            string shortName = stateName.StartsWith(BaseLayer) ? stateName.Substring(BaseLayer.Length) : stateName;
            Enter(StringToHash(shortName), normalizedTime);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Enter(stateNameHash, normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!inState) EnterDefault();
            return new AnimatorStateInfo(fullHash, shortHash, NormalizedTime(), stateLength);
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            if (controller == null) return new T[0];
            return controller.behaviours.OfType<T>().ToArray();
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        public void SetInteger(string name, int value) { integers[name] = value; }


        private float NormalizedTime()
        {
            return startNormalized + (Time.time - startTime) * speedValue / stateLength;
        }

        private void EnterDefault()
        {
            AnimationClip first = controller != null ? controller.clips.FirstOrDefault(c => c != null) : null;
            if (first != null)
            {
                Enter(StringToHash(first.name), 0f);
                return;
            }
            inState = true;
            shortHash = fullHash = 0;
            stateLength = UnknownStateLength;
            startTime = Time.time;
            startNormalized = 0f;
        }

        /// <summary>Enters the state of that hash (of its name or full path). With no normalized time given, a state
        /// already playing goes on, as Unity's Play does.</summary>
        private void Enter(int hash, float normalizedTime)
        {
            bool statesKnown = controller != null && controller.clips.Any(c => c != null);
            AnimationClip clip = statesKnown ? controller.clips.FirstOrDefault(c => c != null && IsStateOf(c.name, hash)) : null;
            if (statesKnown && clip == null)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found");
                return;
            }
            string name = clip != null ? clip.name : null;
            if (name == null) stateNames.TryGetValue(hash, out name);
            int newShort = name != null ? StringToHash(name) : hash;
            if (inState && newShort == shortHash && float.IsNegativeInfinity(normalizedTime)) return;
            shortHash = newShort;
            fullHash = name != null ? StringToHash(BaseLayer + name) : hash;
            stateLength = clip != null && clip.length > 0f ? clip.length : UnknownStateLength;
            startTime = Time.time;
            startNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            inState = true;
            clipPlaying = clip;
            eventsDoneTo = startNormalized - 0.0001f;
            if (controller == null) return;
            AnimatorStateInfo info = GetCurrentAnimatorStateInfo(0);
            foreach (StateMachineBehaviour b in controller.behaviours.ToArray())
                if (b != null) b.OnStateEnter(this, info, 0);
        }

        /// <summary>Each frame: the events of the playing clips whose time has come (every loop of the clip) call their
        /// method on the animator's object.</summary>
        internal static void Tick()
        {
            foreach (Animator a in FindObjectsOfType<Animator>())
                if (a.enabled && a.inState && a.clipPlaying != null) a.FireEvents();
        }

        private void FireEvents()
        {
            float now = NormalizedTime();
            foreach (AnimationEvent e in clipPlaying.events)
            {
                float at = e.time / stateLength;
                for (float k = (float)Math.Floor(eventsDoneTo - at) + 1f; k + at <= now && this; k++)
                    gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
            }
            eventsDoneTo = now;
        }

        private static bool IsStateOf(string stateName, int hash)
        {
            return StringToHash(stateName) == hash || StringToHash(BaseLayer + stateName) == hash;
        }
    }
}
