// Stand-in for Unity's Input System: actions that the host program performs in place of devices.
// Not Unity's code: only what this game and its host program call.
using System;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        private bool enabled;

        public event Action<CallbackContext> performed;

        public void Enable() { enabled = true; }

        /// <summary>
        /// Stand-in only: a device's input. Does nothing while the action is disabled; what a callback
        /// throws is logged and the other callbacks still run.
        /// </summary>
        public void Perform(object value)
        {
            if (!enabled || performed == null)
            {
                return;
            }
            foreach (Action<CallbackContext> callback in performed.GetInvocationList())
            {
                try
                {
                    callback(new CallbackContext(value));
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public readonly struct CallbackContext
        {
            private readonly object value;

            internal CallbackContext(object value) { this.value = value; }

            public T ReadValue<T>() { return (T)value; }
        }
    }
}
