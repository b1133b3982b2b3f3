/*
 * Base for state machines made of WrapperState nodes. The subclass builds the states in
 * CreateStatesAndTransitions and picks the start in SetInitialCurrentState; NextState then follows
 * one transition per input.
 */
using System.Collections.Generic;

namespace VehicleDynamics
{
    public abstract class WrapperStateMachine<TValue, TInput>
    {
        protected readonly List<WrapperState<TValue, TInput>> states = new List<WrapperState<TValue, TInput>>();

        private WrapperState<TValue, TInput> currentState;

        protected WrapperStateMachine()
        {
            // Both calls run inside this base constructor, before the subclass constructor body.
            // They can therefore use field initializers, but not values that the body sets.
            CreateStatesAndTransitions();
            SetInitialCurrentState();
        }

        public TValue CurrentValue => currentState.Value;

        public void NextState(TInput input)
        {
            currentState = currentState.Next(input);
        }

        protected abstract void CreateStatesAndTransitions();

        protected abstract void SetInitialCurrentState();

        protected void AddState(WrapperState<TValue, TInput> state)
        {
            states.Add(state);
        }

        protected void SetCurrentState(WrapperState<TValue, TInput> state)
        {
            currentState = state;
        }
    }
}
