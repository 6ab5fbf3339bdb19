/*
 * Declares tweak levels and lens flare styles, with members numbered implicitly from zero.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum TweakMode34
    {
        Basic,
        Complex
    }

    public enum LensflareStyle34
    {
        Ghosting,
        Anamorphic,
        Combined
    }
}
