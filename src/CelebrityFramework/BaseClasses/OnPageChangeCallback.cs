/*
 * Callback signature receiving the page being left and the page being shown.
 */
using UnityEngine;

namespace CelebrityFramework.BaseClasses
{
    public delegate void OnPageChangeCallback(GameObject oldPage, GameObject newPage);
}
