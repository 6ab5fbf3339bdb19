/*
 * Declares a parameterless delegate that returns a bool.
 */
using UnityEngine;
using NorneDor;
    public delegate bool VoidDelegate();
