/*
 * Declares a parameterless, void-returning delegate type for passing callable actions.
 */
using UnityEngine;

namespace TimerSpace
{
    public delegate void FunctionToCast();
}
