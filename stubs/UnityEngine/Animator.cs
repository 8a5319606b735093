// Stand-in for the Unity engine: Animator. No controller asset or skeleton: the prefab says what the controller
// would do (parameter defaults, what each trigger sets, the messages its states send), and nothing is posed.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Prefab keys (IPrefabConfigurable):
    /// <c>param.RunSpeed=0</c> a float parameter and its default (<c>true</c>/<c>false</c> makes a bool);
    /// <c>trigger.Run=RunSpeed:1;Jump:false</c> the parameters SetTrigger("Run") sets;
    /// <c>event.Run=0.5:OnRunStart;1:OnRunEnd</c> messages sent to the object that long (scaled time, times speed) after SetTrigger("Run");
    /// <c>loop.OnFootstep=0.4:RunSpeed</c> message OnFootstep every 0.4 s while parameter RunSpeed is above 0 or true;
    /// <c>loop.OnFootstep=0.4:RunSpeed:0.2</c> starts it 0.2 s into its period, as a clip's event later in the clip.
    /// </summary>
    public class Animator : Behaviour, IPrefabConfigurable
    {
        class Loop { public string message, param; public float period, offset, elapsed; }
        class Pending { public string trigger, message; public float due; }

        internal static readonly List<Animator> all = new List<Animator>();
        readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        readonly Dictionary<string, string> m_TriggerSets = new Dictionary<string, string>();
        readonly Dictionary<string, string> m_TriggerEvents = new Dictionary<string, string>();
        readonly List<Loop> m_Loops = new List<Loop>();
        readonly List<Pending> m_Pending = new List<Pending>();

        public Animator() { all.Add(this); }

        public float speed { get; set; } = 1f;

        public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
        public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }

        /// <summary>Sets the parameters the trigger sets and schedules its messages anew.</summary>
        public void SetTrigger(string name)
        {
            string sets;
            if (m_TriggerSets.TryGetValue(name, out sets))
            {
                foreach (string item in sets.Split(';'))
                {
                    string[] kv = item.Split(':');
                    if (kv.Length == 2) SetParam(kv[0].Trim(), kv[1].Trim());
                }
            }
            m_Pending.RemoveAll(p => p.trigger == name);
            string events;
            if (m_TriggerEvents.TryGetValue(name, out events))
            {
                foreach (string item in events.Split(';'))
                {
                    string[] tm = item.Split(':');
                    if (tm.Length == 2) m_Pending.Add(new Pending { trigger = name, due = ParseFloat(tm[0]), message = tm[1].Trim() });
                }
            }
        }

        // Without an avatar there is no body to move or bend: the goals go nowhere.
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
        public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime) { }

        void SetParam(string name, string value)
        {
            bool b;
            if (bool.TryParse(value, out b)) m_Bools[name] = b;
            else m_Floats[name] = ParseFloat(value);
        }

        bool IPrefabConfigurable.Configure(string key, string value)
        {
            int dot = key.IndexOf('.');
            string kind = dot < 0 ? key : key.Substring(0, dot), name = key.Substring(dot + 1);
            switch (kind)
            {
                case "param": SetParam(name, value); return true;
                case "trigger": m_TriggerSets[name] = value; return true;
                case "event": m_TriggerEvents[name] = value; return true;
                case "loop":
                    string[] parts = value.Split(':');
                    Loop loop = new Loop { message = name, period = ParseFloat(parts[0]), param = parts.Length > 1 ? parts[1].Trim() : "", offset = parts.Length > 2 ? ParseFloat(parts[2]) : 0f };
                    loop.elapsed = loop.offset;
                    m_Loops.Add(loop);
                    return true;
            }
            return false;
        }

        static float ParseFloat(string s) { return float.Parse(s.Trim(), CultureInfo.InvariantCulture); }

        /// <summary>Each frame: due trigger messages, loop messages, then OnAnimatorMove and OnAnimatorIK(0).</summary>
        internal static void TickAll(float dt)
        {
            all.RemoveAll(a => a == null);
            foreach (Animator a in all.ToArray())
            {
                if (a != null && a.isActiveAndEnabled && !a.gameObject.m_asset) a.Tick(dt * a.speed);
            }
        }

        void Tick(float dt)
        {
            foreach (Pending p in m_Pending) p.due -= dt;
            List<Pending> due = m_Pending.FindAll(p => p.due <= 0f);
            due.Sort((x, y) => x.due.CompareTo(y.due));
            foreach (Pending p in due)
            {
                if (!m_Pending.Remove(p) || this == null) continue;
                gameObject.SendMessage(p.message, SendMessageOptions.DontRequireReceiver);
            }
            foreach (Loop loop in m_Loops)
            {
                if (GetFloat(loop.param) <= 0f && !GetBool(loop.param)) { loop.elapsed = loop.offset; continue; }
                loop.elapsed += dt;
                while (loop.period > 0f && loop.elapsed >= loop.period && this != null)
                {
                    loop.elapsed -= loop.period;
                    gameObject.SendMessage(loop.message, SendMessageOptions.DontRequireReceiver);
                }
            }
            if (this == null) return;
            gameObject.SendMessage("OnAnimatorMove", SendMessageOptions.DontRequireReceiver);
            if (this != null) gameObject.SendMessage("OnAnimatorIK", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    public enum AvatarIKGoal { LeftHand = 2, RightHand = 3 }

    public enum AvatarTarget { LeftHand = 4, RightHand = 5 }

    public struct MatchTargetWeightMask
    {
        public Vector3 positionXYZWeight;
        public float rotationWeight;

        public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight)
        {
            this.positionXYZWeight = positionXYZWeight;
            this.rotationWeight = rotationWeight;
        }
    }
}
