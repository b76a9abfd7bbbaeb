using System;
using UnityEngine;

/// <summary>
/// A named state and the message its object's scripts receive on entering it. An empty message
/// sends nothing.
/// </summary>
[Serializable]
public class StateMachineBlock
{
    public string stateName;
    public string onEnterMessage;
}

/// <summary>
/// Leads to toState when transitionEvent fires in one of fromStates; an empty fromStates list
/// matches any state.
/// </summary>
[Serializable]
public class Transition
{
    public string transitionEvent;
    public ReorderableStringList fromStates = new ReorderableStringList();
    public string toState;
}

/// <summary>
/// States and transitions are inspector data. The current state is empty until the first
/// transition, and an event with no transition from the current state changes nothing.
/// </summary>
public class StateMachine : MonoBehaviour
{
    public ReorderableStateMachineBlockList states = new ReorderableStateMachineBlockList();
    public ReorderableTransitionList transitions = new ReorderableTransitionList();

    string _currentState = "";

    public string CurrentState
    {
        get
        {
            return _currentState;
        }
    }

    /// <summary>
    /// The first matching transition in list order is taken.
    /// </summary>
    public void DoTransitionByTransitionEvent(string transitionEvent)
    {
        foreach (Transition transition in transitions.List)
        {
            if (transition.transitionEvent == transitionEvent && IsFromCurrentState(transition))
            {
                EnterState(transition.toState);
                return;
            }
        }
    }

    bool IsFromCurrentState(Transition transition)
    {
        return transition.fromStates == null || transition.fromStates.List.Count == 0 || transition.fromStates.List.Contains(_currentState);
    }

    /// <summary>
    /// The state is set before the message is sent, so a receiver that fires the next event at
    /// once starts from the new state.
    /// </summary>
    void EnterState(string stateName)
    {
        _currentState = stateName;
        foreach (StateMachineBlock state in states.List)
        {
            if (state.stateName == stateName)
            {
                if (!string.IsNullOrEmpty(state.onEnterMessage))
                {
                    SendMessage(state.onEnterMessage);
                }
                return;
            }
        }
    }
}
