/*
 * Declares the HDR bloom mode choices and the screen blend modes for bloom.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public enum HDRBloomMode
    {
        Auto,
        On,
        Off,
    }
    public enum BloomScreenBlendMode
    {
        /// <summary>
        /// The explicit values 0 and 1 fix each blend mode's integer.
        /// </summary>
        Screen = 0,
        Add = 1,
    }
}
