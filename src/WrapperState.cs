/*
 * One state of a small state machine: a fixed value plus a map from input to next state, which
 * WrapperStateMachine walks through NextState.
 */
using System.Collections.Generic;

namespace VehicleDynamics
{
    public class WrapperState<TValue, TInput>
    {
        private readonly Dictionary<TInput, WrapperState<TValue, TInput>> transitions = new Dictionary<TInput, WrapperState<TValue, TInput>>();

        public WrapperState(TValue value)
        {
            Value = value;
        }

        public TValue Value { get; }

        public void AddTransition(TInput input, WrapperState<TValue, TInput> state)
        {
            // Adding the same input again replaces its earlier target instead of throwing.
            transitions[input] = state;
        }

        /// <summary>
        /// An input without a transition leaves the machine in this state.
        /// </summary>
        public WrapperState<TValue, TInput> Next(TInput input)
        {
            return transitions.TryGetValue(input, out var state) ? state : this;
        }
    }
}
