using UnityEngine;
using BehaviorTree;
using NorneDor;
    public delegate bool VoidDelegate();
