// Stand-in for the part of the Unity engine that a host needs: serialized fields set by name, as a
// scene file would, and the frame loop that calls Start, FixedUpdate and Update by name.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void Set(Component target, string fieldName, object value)
        {
            target.GetType().GetField(fieldName, Members).SetValue(target, value);
        }

        // One frame with one physics step: Start for behaviours that have not started, then
        // FixedUpdate, then Update; the input fed for this frame is cleared after it.
        public static void Frame(float deltaTime, IEnumerable<MonoBehaviour> behaviours)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "FixedUpdate");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }
            Input.Clear();
        }

        private static void Call(MonoBehaviour behaviour, string methodName)
        {
            behaviour.GetType().GetMethod(methodName, Members)?.Invoke(behaviour, null);
        }
    }
}
