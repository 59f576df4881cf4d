/*
 * Event flags with power-of-two values so they combine; for example, EventA | EventC equals 5.
 */
using System;
using FullInspector;
using FullSerializer;
using UnityEngine;

#pragma warning disable 1591

namespace FullInspector.Samples.DatabaseEditor {
    [FlagsAttribute]
    public enum EventMask {
        EventA = 1,
        EventB = 2,
        EventC = 4
    }
}

#pragma warning restore 1591
