// A plain stand-in for the Unity engine's Input System package: actions bound to one control path,
// raised by the host calls Press and Release in place of a device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext { }

        public readonly string name;
        readonly string binding;

        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name, string binding)
        {
            this.name = name;
            this.binding = binding;
        }

        public void Enable() => InputSystem.enabled.Add(this);
        public void Disable() => InputSystem.enabled.Remove(this);

        internal static void Raise(string path, bool press)
        {
            foreach (InputAction action in InputSystem.enabled.Where(a => a.binding == path).ToList())
                (press ? action.performed : action.canceled)?.Invoke(new CallbackContext());
        }
    }

    public static class InputSystem
    {
        internal static readonly HashSet<InputAction> enabled = new HashSet<InputAction>();

        /// <summary>Host call: the control at that path goes down, performing every enabled action bound to it.</summary>
        public static void Press(string path) => InputAction.Raise(path, true);

        /// <summary>Host call: the control at that path comes up, cancelling those actions.</summary>
        public static void Release(string path) => InputAction.Raise(path, false);

        internal static void Reset() => enabled.Clear();
    }
}
