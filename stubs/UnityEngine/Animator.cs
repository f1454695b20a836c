// Stand-in for the game engine's Animator and NavMeshAgent (UnityEngine): parameters and IK goals are
// kept, no clip is played; an agent walks straight to its destination.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum HumanBodyBones { LeftFoot, RightFoot, LeftHand, RightHand }
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public class Animator : Behaviour
    {
        public bool applyRootMotion;
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();

        internal override Component Copy()
        {
            var a = (Animator)base.Copy();
            a.parameters = new Dictionary<string, float>(parameters);
            a.ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
            a.ikWeights = new Dictionary<AvatarIKGoal, float>();
            return a;
        }

        public bool GetBool(string name) { return GetFloat(name) != 0; }
        public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
        public float GetFloat(string name) { float v; return parameters.TryGetValue(name, out v) ? v : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { SetBool(name, true); }
        public void ResetTrigger(string name) { SetBool(name, false); }
        public void Rebind() { parameters.Clear(); }

        public Transform GetBoneTransform(HumanBodyBones bone) { return transform.Tree().FirstOrDefault(t => t.name == bone.ToString()); }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) { ikPositions[goal] = position; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float weight) { ikWeights[goal] = weight; }
        public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 v; return ikPositions.TryGetValue(goal, out v) ? v : Vector3.zero; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { float w; return ikWeights.TryGetValue(goal, out w) ? w : 0; }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        bool hasDestination;
        Vector3 destination;

        public bool SetDestination(Vector3 target) { destination = target; hasDestination = true; return true; }
        public float remainingDistance { get { return hasDestination ? Vector3.Distance(transform.position, destination) : 0; } }

        internal void Walk(float dt)
        {
            if (!hasDestination) return;
            Vector3 way = destination - transform.position;
            transform.position = way.magnitude <= speed * dt ? destination : transform.position + way.normalized * speed * dt;
        }
    }

    // The device's input; the setters are the stand-in's own, for the example and the tests to press and move.
    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<int> buttons = new HashSet<int>();

        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
        public static bool GetMouseButton(int button) { return buttons.Contains(button); }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetMouseButton(int button, bool down) { if (down) buttons.Add(button); else buttons.Remove(button); }
        internal static void Clear() { axes.Clear(); buttons.Clear(); }
    }
}
