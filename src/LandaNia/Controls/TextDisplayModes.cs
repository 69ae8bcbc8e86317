/*
 * Flags choosing what text a control shows; Both is Percentage and Text combined.
 */
using System;

namespace LandaNia.Controls
{
    [Flags]
    public enum TextDisplayModes
    {
        None = 0,
        Percentage = 1,
        Text = 2,
        Both = 3
    }
}
